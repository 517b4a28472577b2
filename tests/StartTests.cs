/*
 * Starts a phone with only its Hostname preference set and checks where the app's start sends it.
 * A reachable server leads to activation sign-in, and an unreachable one leads to the error page,
 * whose Retry moves on once a server listens. A minimum version above the app's leads to the
 * old-version page, whose button opens the store.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Lorvavan.Mobile.Localization;
using LorvavanServer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Lorvavan.Tests
{
    /// <summary>The start decision, the error page with Retry, the old-version page.</summary>
    public class StartTests
    {
        static Phone StartPhone(string hostname) =>
            new Phone(new Dictionary<string, string> { ["Hostname"] = hostname });

        [Fact]
        public void FreshDeviceGoesToTheActivationSignIn()
        {
            using var server = new ServerFixture();
            using var phone = StartPhone(server.BaseUrl);

            var shot = phone.WaitFor(s => s.Page?.GetType().Name == "ActivationLoginView");
            Assert.Contains(StringResources.ActivationLoginView_InstructionsText, shot.Text);
        }

        [Fact]
        public void RetryMovesOnOnceTheServerIsUp()
        {
            // A listener on port 0 is given a free loopback port. It is stopped at once, so
            // nothing listens there until the server is started on that port later.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using var phone = StartPhone("http://127.0.0.1:" + port);
            phone.WaitFor(s => s.Page?.GetType().Name == "ErrorView");

            using var server = LorvavanServerHost.StartAsync(port).GetAwaiter().GetResult();
            phone.Tap("RetryButton");
            phone.WaitFor(s => s.Page?.GetType().Name == "ActivationLoginView");
        }

        [Fact]
        public void TooOldAppShowsOldVersionPageWhoseButtonOpensTheStore()
        {
            using var server = new ServerFixture();
            server.State.MinimumAppVersion = "99.0.0";
            using var phone = StartPhone(server.BaseUrl);

            phone.WaitFor(s => s.Page?.GetType().Name == "OldVersionView");
            phone.Tap(StringResources.OldVersionView_ButtonText);

            // The headless platform records the URIs it is asked to open; the check is only that
            // one of them goes to a play.google.com host.
            var opened = ((HeadlessPlatformServices)Forms.PlatformServices).OpenedUris;
            Assert.Contains(opened, u => u.Host.Contains("play.google.com"));
        }
    }
}

// Part of the stand-in phone's system (stubs/AndroidHost): the console program. It boots the stand-in phone
// (its storage folder and the preferences set before launch), launches the app as Android does
// (MainApplication, then SplashActivity, which starts MainActivity), and then is the phone's screen and keys:
// after each change it prints what the screen shows, and it reads the user's actions from standard input.
// The app runs in an AppProcess; when its process is killed, the phone goes on in a new one.
// Usage: see README.md.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Lorvavan.Mobile.Ess.Android;
using Xamarin.Forms;

namespace AndroidHost
{
    public static class Program
    {
        const string Help =
@"commands (N is a number shown in [N], or a text/automation id on the screen):
  type N <text>     type into an entry (or pick an option, a date yyyy-MM-dd, a time HH:mm, answer a prompt)
  enter N           press the keyboard's Done on an entry
  tap N             tap a button, list item, tile, link, tab, toolbar item, switch or dialog button
  scroll N          scroll the list holding item N to its end
  taps K N          tap N K times in quick succession
  back              the Back key (closes an open dialog first)
  pause | resume    leave the app (home) | return to it
  launch            tap the app's icon
  link <url>        open a link (app links: lorvavan-mobile://..., https://<host>/ForgotPasswordSecurityQuestion/.../Verify)
  push k=v ...      a notification carrying this data arrives while the app runs
  notify k=v ...    tap a notification carrying this data
  shake             shake the phone
  screen            print the screen again
  help | quit";

        public static int Main(string[] args)
        {
            string data = Path.Combine(Path.GetTempPath(), "lorvavan-phone");
            var preferences = new Dictionary<string, string>();
            var refused = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data" when i + 1 < args.Length:
                        data = args[++i];
                        break;
                    case "--refuse" when i + 1 < args.Length:
                        refused.Add(args[++i]);
                        break;
                    case "--preference" when i + 1 < args.Length && args[i + 1].Contains('='):
                        string p = args[++i];
                        preferences[p.Substring(0, p.IndexOf('='))] = p.Substring(p.IndexOf('=') + 1);
                        break;
                    default:
                        Console.Error.WriteLine("usage: AndroidHost [--data <folder>] [--preference <Key>=<value>]... [--refuse <Permission>]...");
                        return 2;
                }
            }

            Console.WriteLine($"[system] phone data in {Path.GetFullPath(data)}; type \"help\" for commands");
            var input = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    input.Add(line);
                input.CompleteAdding();
            }) { IsBackground = true }.Start();
            bool killed = AppProcess.Run(data, preferences, refused, true, input, Console.Out);
            while (killed) // the app's process was killed: the phone goes on in a new one (the preferences were set before the first launch)
                killed = AppProcess.Run(data, new Dictionary<string, string>(), refused, false, input, Console.Out);
            return 0;
        }

        /// <summary>The phone in an app's process (AppProcess): boots the device, launches the app when asked, then takes the user's commands.</summary>
        public static bool RunPhone(string data, Dictionary<string, string> preferences, List<string> refused, bool launch,
            BlockingCollection<string> input, TextWriter output)
        {
            SynchronizationContext.SetSynchronizationContext(null); // the UI queue of the process before went with it
            Xamarin.Essentials.DeviceStandIn.RefusedPermissions.UnionWith(refused);
            var system = new AndroidSystem(typeof(MainActivity).Assembly, "com.lorvavan.mobile.ess");
            system.Boot(data, preferences);
            if (launch)
                system.Launch();
            return new CommandLoop(system, input, output).Run();
        }

        /// <summary>The loop: pump the UI thread, print the screen when it changes, take the next command when it is still; true when the app's process was killed.</summary>
        class CommandLoop
        {
            static readonly TimeSpan Settle = TimeSpan.FromMilliseconds(400);
            readonly AndroidSystem system;
            readonly BlockingCollection<string> input;
            readonly TextWriter output;
            ScreenShot shot;
            string printed;
            bool acted;
            Stopwatch still = Stopwatch.StartNew();

            public CommandLoop(AndroidSystem system, BlockingCollection<string> input, TextWriter output)
            {
                this.system = system;
                this.input = input;
                this.output = output;
            }

            public bool Run()
            {
                while (true)
                {
                    Pump();
                    if (system.IsProcessKilled)
                        return true;
                    // A command is taken only after the screen text has stayed the same for Settle
                    // (400 ms), whereas a user on a phone can act at any moment.
                    if (still.Elapsed < Settle)
                        continue;
                    if (acted)
                    {
                        acted = false;
                        output.WriteLine("(screen unchanged)");
                        output.WriteLine("> ");
                    }
                    if (input.IsCompleted)
                        return false;
                    if (!input.TryTake(out string line, 50))
                        continue;
                    if (line.Trim() == "quit")
                        return false;
                    try
                    {
                        if (!Handle(line.Trim()))
                            output.WriteLine(Help);
                    }
                    catch (Exception e)
                    {
                        output.WriteLine("[system] " + e.GetBaseException().Message);
                    }
                    still.Restart();
                    acted = true;
                }
            }

            void Pump()
            {
                if (Forms.MainThread != null)
                    Forms.MainThread.RunUntil(() => false, TimeSpan.FromMilliseconds(50));
                else
                    Thread.Sleep(50);
                system.RunPending();
                if (system.IsProcessKilled)
                    return;
                shot = Screen.Capture(system);
                if (shot.Text != printed)
                {
                    acted = false;
                    printed = shot.Text;
                    still.Restart();
                    output.WriteLine();
                    output.Write(shot.Text);
                    output.WriteLine("> ");
                }
            }

            bool Handle(string line)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    return true;
                string rest(int n) => string.Join(' ', words.Skip(n));
                switch (words[0])
                {
                    case "type" when words.Length >= 2:
                        Commands.Type(shot, words[1], line.Substring(line.IndexOf(words[1], 5) + words[1].Length).TrimStart());
                        return true;
                    case "enter" when words.Length == 2:
                        Commands.Enter(shot, words[1]);
                        return true;
                    case "tap" when words.Length >= 2:
                        Commands.Tap(shot, rest(1));
                        return true;
                    case "scroll" when words.Length >= 2:
                        Commands.Scroll(shot, rest(1));
                        return true;
                    case "taps" when words.Length >= 3 && int.TryParse(words[1], out int times):
                        // The taps go in one burst against the same screenshot. Neither the UI
                        // thread nor the pending activity starts are run between them, though on a
                        // phone the UI thread may run work between real taps.
                        for (int i = 0; i < times; i++)
                            Commands.Tap(shot, rest(2));
                        return true;
                    case "back":
                        Commands.Back(system);
                        return true;
                    case "pause":
                        system.Pause();
                        return true;
                    case "resume":
                        system.Resume();
                        return true;
                    case "launch":
                        system.Launch();
                        return true;
                    case "link" when words.Length == 2:
                        system.OpenLink(words[1]);
                        return true;
                    case "push":
                        system.Push(words.Skip(1).Where(w => w.Contains('='))
                            .ToDictionary(w => w.Substring(0, w.IndexOf('=')), w => w.Substring(w.IndexOf('=') + 1)));
                        return true;
                    case "notify":
                        system.TapNotification(words.Skip(1).Where(w => w.Contains('='))
                            .ToDictionary(w => w.Substring(0, w.IndexOf('=')), w => w.Substring(w.IndexOf('=') + 1)));
                        return true;
                    case "shake":
                        output.WriteLine(system.Shake() ? "[system] shaken" : "[system] shaken (the app is not listening)");
                        return true;
                    case "screen":
                        printed = null;
                        return true;
                    default:
                        return false;
                }
            }
        }
    }

    /// <summary>The user's actions on what the screen shows (run on the UI thread).</summary>
    public static class Commands
    {
        public static void Type(ScreenShot shot, string key, string text)
        {
            Target t = Find(shot, key);
            if (!t.TakesText)
                throw new InvalidOperationException($"{t} takes no text");
            t.Act(text);
        }

        public static void Enter(ScreenShot shot, string key)
        {
            Target t = Find(shot, key);
            if (!(t.Element is Entry entry))
                throw new InvalidOperationException($"{t} is not an entry");
            entry.SendCompleted();
        }

        public static void Tap(ScreenShot shot, string key)
        {
            Target t = Find(shot, key);
            if (t.TakesText && t.Kind != TargetKind.Entry)
                throw new InvalidOperationException($"{t} takes text: type {t.Number} <text>");
            if (t.Kind == TargetKind.Entry)
            {
                ((IElementController)t.Element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                return;
            }
            t.Act(null);
        }

        /// <summary>The user scrolls the list holding the item to its end: past its RemainingItemsThreshold, as the renderer tells it.</summary>
        public static void Scroll(ScreenShot shot, string key)
        {
            Element e = Find(shot, key).Element;
            while (e != null && !(e is ItemsView))
                e = e.Parent;
            if (!(e is ItemsView list))
                throw new InvalidOperationException($"\"{key}\" is not in a list that scrolls");
            // Unlike a real scroll, nothing moves. One RemainingItemsThresholdReached is raised
            // per command, and only when the threshold is 0 or more, since Xamarin.Forms treats
            // -1, its default, as turning the event off.
            if (list.RemainingItemsThreshold >= 0)
                list.SendRemainingItemsThresholdReached();
        }

        /// <summary>Back: an open dialog (or light-dismiss popup) takes it first, otherwise the activity on top.</summary>
        public static void Back(AndroidSystem system)
        {
            var phone = Acr.UserDialogs.UserDialogs.OpenDialogs;
            var forms = Xamarin.Forms.Platform.Android.PopupManager.OpenDialogs;
            if (phone.Count > 0)
                phone[phone.Count - 1].Cancel();
            else if (forms.Count > 0)
                forms[forms.Count - 1].Cancel();
            else if (Xamarin.CommunityToolkit.UI.Views.Popup.OpenPopups.LastOrDefault() is var popup && popup != null)
            {
                if (popup.IsLightDismissEnabled)
                    popup.Dismiss(null);
            }
            else
                system.Back();
        }

        static Target Find(ScreenShot shot, string key) =>
            shot.Find(key) ?? throw new InvalidOperationException($"nothing on the screen matches \"{key}\"");
    }
}

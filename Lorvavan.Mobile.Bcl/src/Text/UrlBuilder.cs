/*
 * Builds a base URL from a host name. It uses http unless isSecure is true, and adds a ":port"
 * suffix only when a port is given. All overloads delegate to the three-argument one.
 */
namespace Lorvavan.Mobile.Bcl.Text {

    public static class UrlBuilder {

        public static string BuildHostname(string server) {
            return BuildHostname(server, null);
        }
        public static string BuildHostname(bool isSecure, string server) {
            return BuildHostname(isSecure, server, null);
        }
        public static string BuildHostname(string server, ushort? port) {
            return BuildHostname(false, server, port);
        }
        public static string BuildHostname(bool isSecure, string server, ushort? port) {
            var protocol = isSecure ? "https" : "http";


            if ( !port.HasValue ) {
                return protocol + "://" + server;
            }

            return $"{protocol}://{server}:{port}";
        }
    }
}

/*
 * Runs RasDialHelper against a fake rasdial script that lists one connected entry, writes the
 * arguments of each call that has any to a "dialed" file, and succeeds only for the listing or a
 * hang-up.
 */
using System.IO;
using Vpn.Common.Helpers;
using Xunit;

namespace Vpn.Tests
{
    public sealed class VpnConnectionTests
    {
        [Fact]
        public void CheckVpnConnectionIsActive_ReadsTheConnectedEntries_AndDisconnectHangsUp()
        {
            // Like rasdial: no arguments list the connections, an entry alone dials it, /d hangs up.
            var script = "if [ $# -eq 0 ]; then printf 'Connected to\\r\\nMy Vpn\\r\\nCommand completed successfully.\\r\\n'; exit 0; fi\n" +
                         "echo \"$@\" >> \"$(dirname \"$0\")/dialed\"\n" +
                         "[ \"$2\" = /d ] && exit 0\n" +
                         "exit 623";

            using (var rasdial = new FakeTool("rasdial.exe", script))
            {
                Assert.True(RasDialHelper.CheckVpnConnectionIsActive("My Vpn"));
                // "Other Vpn" is not among the listed entries.
                Assert.False(RasDialHelper.CheckVpnConnectionIsActive("Other Vpn"));
                Assert.True(RasDialHelper.DisconnectVpn("My Vpn"));

                // The log holds only the hang-up, so both status checks ran rasdial without
                // arguments and never dialed an entry.
                Assert.Equal(new[] { "My Vpn /d" }, File.ReadAllLines(Path.Combine(rasdial.FolderPath, "dialed")));
            }
        }
    }
}

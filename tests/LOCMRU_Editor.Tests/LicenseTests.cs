/*
 * Exercises the licence key sum, the owner fallback, and the unregistered paths at start and
 * through the registration menu. The licence file beside the executable is deleted first, so each
 * run starts unregistered.
 */
using System.IO;
using System.Text;
using Xunit;

namespace LOCMRU_Editor.Tests
{
    /// <summary>The licence rules, the start check and Help > Registration..., all unregistered.</summary>
    public class LicenseTests
    {
        [Fact]
        public void KeySumsTheNameAndABlankOwnerBecomesTheDeviceId()
        {
            License l = new License("AB");
            // 'A' is 65 and 'B' is 66, so the key is 131.
            Assert.Equal(131u, l.Key);

            // A name of only spaces is replaced by the device ID, so the test needs GetID to
            // return a non-empty ID.
            l.ownerName = "  ";
            Assert.NotEmpty(DeviceID.GetID());
            Assert.Equal(DeviceID.GetID(), l.ownerName);
        }

        [Fact]
        public void StartIsUnregisteredWithoutALicenceFileOrWithAWrongCode()
        {
            File.Delete(Harness.LicenseFile);
            try
            {
                foreach (bool withFile in new[] { false, true })
                {
                    if (withFile)
                    {
                        // The second pass writes a wrong code as UTF-16 text with a CRLF ending.
                        File.WriteAllText(Harness.LicenseFile, "wrong-code\r\n", Encoding.Unicode);
                    }
                    using (Harness h = Harness.Open("Office"))
                    {
                        Assert.StartsWith("Unregistered version", h.Seen[0]);
                        Assert.NotNull(h.Menu("Help", "Registration..."));
                    }
                }
            }
            finally
            {
                File.Delete(Harness.LicenseFile);
            }
        }

        [Fact]
        public void RegistrationRefusesAWrongOrEmptyCode()
        {
            File.Delete(Harness.LicenseFile);
            using (Harness h = Harness.Open("Office"))
            {
                foreach (string code in new[] { "wrong-code", "" })
                {
                    // The first answer types the code into the registration dialog. The second
                    // dismisses the message that follows, whose text must end in three newlines
                    // and the code.
                    h.Answer(Harness.Type(code), Harness.Ok);
                    h.Menu("Help", "Registration...").PerformClick();
                    Assert.EndsWith("\n\n\n" + code, h.Seen[h.Seen.Count - 1]);
                    Assert.False(File.Exists(Harness.LicenseFile));
                    Assert.NotNull(h.Menu("Help", "Registration..."));
                }
            }
        }
    }
}

/*
 * Drives the app through AppHost scripts and checks the rendered screen text, stored preferences
 * and files along the start-up paths. Each test begins with AppHost.Start, sometimes with options
 * such as network: false. It then either calls LaunchMain to run the normal launch, or runs "start
 * X" to open one screen directly. Run returns the screen dump after its commands. Until is used
 * where the answer arrives later, such as a server reply.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using HostRuntime;
using Xunit;

namespace ElleZa.Tests
{
    // The start: LoginActivity, the licence check that stays shut, and the ways behind the gates.
    public class StartTests
    {
        [Fact]
        public void NoKeyStored_LoginEndsAtKeyEntryShowingTheSerialNumber()
        {
            AppHost.Start();
            AppHost.LaunchMain();
            var screen = AppHost.Run("screen");
            Assert.Contains("== KeyEntry ==", screen);
            // The serial line is matched against Android.OS.Build.Serial, so the test holds
            // whatever value the device reports.
            Assert.Contains("upTvIDvKEserialNo TextView \"" + Android.OS.Build.Serial + "\"", screen);
        }

        [Fact]
        public void StoredKeyFile_ActivationIsTriedRefusedAndTheFileDropped()
        {
            AppHost.Start();
            // The key file is written before launch so the launch path finds it. The asserts then
            // show it was copied into the "Key" preferences under "AVKey", refused, and deleted.
            string keyFile = Path.Combine(Host.SdcardDir, "Documents", "ElleZa", "AVKey.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(keyFile));
            File.WriteAllText(keyFile, "KEY-1");
            AppHost.LaunchMain();
            Assert.Contains("== KeyEntry ==", AppHost.Run("screen"));
            Assert.False(File.Exists(keyFile));
            // The default "" means a missing preference fails the comparison with "KEY-1" instead
            // of throwing.
            Assert.Equal("KEY-1", Application.Context.GetSharedPreferences("Key", FileCreationMode.Private).GetString("AVKey", ""));
        }

        [Fact]
        public void KeyEntry_TypedKeyIsRefusedWithTheReason()
        {
            AppHost.Start();
            AppHost.LaunchMain();
            // Typing and tapping in one Run gives a single dump holding the toast, the refusal
            // text and the still-open KeyEntry screen.
            var screen = AppHost.Run("type upActivateCode ABC-123", "tap upActivateButton");
            Assert.Contains("Toast: Activating ABC-123", screen);
            Assert.Contains("upKeyMessage TextView \"No licence is valid here", screen);
            Assert.Contains("== KeyEntry ==", screen);
        }

        [Fact]
        public void ActivationCodeRequest_SentAsTheFormHoldsIt_TheServerAnswersEachWay()
        {
            AppHost.Start();
            AppHost.LaunchMain();
            // The first request carries a value that is not an email address. The refusal asserted
            // next comes from the server, so the form sends the value as typed.
            AppHost.Run("tap upRequestActivationCodeButton", "type etEmail nobody", "dialog positive");
            AppHost.Until("Unable to send request for activation code");
            // The first "dialog positive" dismisses the refusal before a second request with a
            // well-formed address, which the server accepts.
            AppHost.Run("dialog positive", "tap upRequestActivationCodeButton", "type etEmail ann@bar.example", "dialog positive");
            AppHost.Until("Your request for an activation code has been submitted");
            Assert.Contains("(the app has no screen open)", AppHost.Run("dialog positive"));
        }

        [Fact]
        public void ActivationCodeRequest_ServerUnreachable_EmailNotSent()
        {
            // With network off the server cannot be reached. KeyEntry is opened directly, so no
            // launch path runs first.
            AppHost.Start(network: false);
            AppHost.Run("start KeyEntry", "tap upRequestActivationCodeButton", "type etEmail ann@bar.example", "dialog positive");
            AppHost.Until("Toast: Email not sent");
        }

        [Fact]
        public void NoKeyFound_BackIsHeld_CancelSendsNothing()
        {
            AppHost.Start();
            Assert.Contains("tvSerialNumber TextView \"" + Android.OS.Build.Serial + "\"", AppHost.Run("start NoKeyFoundActivity"));
            // Back leaves this screen open.
            Assert.Contains("== NoKeyFoundActivity ==", AppHost.Run("back"));
            // Choosing negative on the send dialog must not start a submission.
            var screen = AppHost.Run("tap button_send_request", "dialog negative");
            Assert.DoesNotContain("Submitting Activation Code Request", screen);
            Assert.Contains("== NoKeyFoundActivity ==", screen);
        }

        [Fact]
        public void QlmAbout_ServerRefuses_GracePeriodOfSevenDaysThenKeyEntry()
        {
            AppHost.Start();
            Assert.Contains("Activation Server Could Not be Reached", AppHost.Run("start QlmAboutActivity"));
            var until = DateTime.Parse(new SettingsManager(Application.Context).GetQlmCheckDate());
            // The 6.9–7.1 day range absorbs the time between the check date being written and
            // being read here.
            Assert.InRange((until - DateTime.UtcNow).TotalDays, 6.9, 7.1);
            // Waiting here keeps the first start's background work from spilling into the second
            // half of the test.
            Host.WaitIdle(10000); // its scanner set-up runs on, then starts Home

            // A date one day in the past ends the grace period, so the next start goes to KeyEntry
            // instead of Home.
            new SettingsManager(Application.Context).SetQlmCheckDate(DateTime.UtcNow.AddDays(-1).ToString());
            Assert.Contains("== KeyEntry ==", AppHost.Run("start QlmAboutActivity"));
            Host.WaitIdle(10000);
        }

        [Fact]
        public void HomeStartedDirectly_ShowsErrorCheckingDatabase()
        {
            AppHost.Start();
            // Without opendb, Home started directly reports the database error.
            Assert.Contains("Error checking database", AppHost.Run("start HomeActivity"));
        }
    }
}

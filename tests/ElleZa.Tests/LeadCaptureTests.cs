using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace ElleZa.Tests
{
    // Lead capture: the questions, the answers on the scan screen, the responses and their export.
    public class LeadCaptureTests
    {
        // Jane Smith's licence (the ANSI sample), in the Launcher's escapes.
        const string Jane = @"\x40\n\x1e\rANSI 636041040002DL00410227ZM02680007DLDAQ1234567\nDCSSMITH\nDACJANE\nDADL\nDCAC\nDCBB\nDCDNONE\nDBD03262018\nDBB04111949\nDBA04112022\nDBC2\nDAU064 in\nDAYHZ \nDAG8 EXAMPLE STREET\nDAIANYTOWN\nDAJME\nDAK049010000  \nDCGUSA\r";

        // Behind the gates, on Home's Lead Capture screen (its PIN passed), a required fill-in question added.
        static string AddRequiredQuestion()
        {
            AppHost.Start(opendb: true);
            return AppHost.Run("start LeadCaptureActivity", "tap btnAddQuestion", "type valueEditText Email?", "tap nextButton",
                "check requiredCheckbox", "tap nextButton", "select typeOfKeyboard 0", "tap nextButton", "tap nextButton");
        }

        // A multiple-choice question, Red or Blue, added on the Lead Capture screen.
        static readonly string[] AddColourQuestion = { "tap btnAddQuestion", "type valueEditText Colour?", "tap nextButton", "tap nextButton", "tap nextButton",
            "select typeOfQuestionSpinner 1", "tap nextButton", "type etMessage Red", "dialog positive", "type etMessage Blue", "dialog negative" };

        // Lead capture on, a scan of Jane on the scan screen, once its checks are done.
        static string ScanJane()
        {
            Thread.Sleep(2000); // a read within 1.25 s of the last one is a double scan
            string screen = AppHost.Run("scan " + Jane);
            for (int i = 0; i < 50 && !screen.Contains("tvLastName TextView \"SMITH\""); i++)
            {
                Thread.Sleep(100);
                screen = AppHost.Run("screen");
            }
            return screen;
        }

        // Answers to the question above, each after its own scan.
        static void Answer(params string[] answers)
        {
            AppHost.Run("start AdvancedOptionsActivity", "check toggleUseForLeadCapture", "start ContactDetailsActivity", "tap btnIDSentryEULAAccept");
            foreach (string answer in answers)
            {
                ScanJane();
                Assert.Contains("Toast: Survey has been successfully submitted!", AppHost.Run("type - " + answer, "tap btnSubmitSurvey"));
            }
        }

        [Fact]
        public void Questions_AddWithOptions_Modify_Delete_TheListRefreshes()
        {
            Assert.Contains("questionOptions TextView \"Fill-in\"", AddRequiredQuestion());
            string added = AppHost.Run(AddColourQuestion);
            Assert.Contains("questionOptions TextView \"Multiple Choice\\nRed\\nBlue\"", added);

            // Modify: a new prompt and one more option, added after the saved ones.
            string modified = AppHost.Run("item lvQuestions 1", "dialog positive", "type valueEditText Favourite colour?",
                "tap addOptionsButton", "type etMessage Green", "dialog negative", "tap saveButton");
            Assert.Contains("questionPrompt TextView \"Favourite colour?\"", modified);
            Assert.Contains("Multiple Choice\\nRed\\nBlue\\nGreen\"", modified);

            Assert.Contains("lvQuestions ListView 1 rows", AppHost.Run("item lvQuestions 0", "dialog neutral", "dialog positive"));
            Assert.Equal("Favourite colour?", HomeActivity.dbConnection.Table<Questionnaire>().Single().Prompt);
        }

        [Fact]
        public void ScanScreen_SubmitRefusesAMissingRequiredAnswer_KeepsTheAnswersPicked()
        {
            AddRequiredQuestion();
            AppHost.Run(AddColourQuestion);
            AppHost.Run("start AdvancedOptionsActivity", "check toggleUseForLeadCapture", "start ContactDetailsActivity", "tap btnIDSentryEULAAccept");
            Assert.Contains("- TextView \"Email?*\"", ScanJane());
            Assert.Contains("Please answer all required questions", AppHost.Run("tap btnSubmitSurvey"));
            Assert.Empty(HomeActivity.dbConnection.Table<QuestionnaireResponse>().ToList());

            // The id-less views in the screen's order: -1 the first prompt, -2 its text box, -3 the second prompt, -4 its choices.
            Assert.Contains("Toast: Survey has been successfully submitted!", AppHost.Run("type -2 jane@example.com", "select -4 1", "tap btnSubmitSurvey"));
            var responses = HomeActivity.dbConnection.Table<QuestionnaireResponse>().ToList();
            Assert.Equal(("SMITH", "Email?*", "jane@example.com"), (responses[0].LastName, responses[0].QuestionnairePrompt, responses[0].QuestionnaireAnswer));
            Assert.Equal(("Colour?", "Blue"), (responses[1].QuestionnairePrompt, responses[1].QuestionnaireAnswer));
        }

        [Fact]
        public void Responses_ListViewChooseColumnsExport_DeleteOneAndAllAfterThePin()
        {
            AddRequiredQuestion();
            Answer("first@example.com", "second@example.com");

            string rows = AppHost.Run("start LeadCaptureActivity", "tap btnViewResponses");
            Assert.Contains("questionOptions TextView \"first@example.com\"", rows);
            Assert.Contains("lvQuestions ListView 1 rows", AppHost.Run("item lvQuestions 0", "dialog neutral", "dialog positive"));
            Assert.Equal("second@example.com", HomeActivity.dbConnection.Table<QuestionnaireResponse>().Single().QuestionnaireAnswer);
            // Modify renames the listed response's own question.
            AppHost.Run("item lvQuestions 0", "dialog positive", "type - Email address?", "dialog positive");
            Assert.Equal("Email address?", HomeActivity.dbConnection.Table<Questionnaire>().Single().Prompt);

            // An answer with a comma in it, which the export keeps in its own column.
            HomeActivity.dbConnection.Execute("UPDATE QuestionnaireResponse SET QuestionnaireAnswer = ?", "second@example.com, at the door");
            string full = AppHost.Run("tap btnViewResponses");
            Assert.Contains("JANE SMITH\\nNumber of Questions: 1", full);
            Assert.Contains("A: second@example.com", AppHost.Run("item lvResponses 0"));

            AppHost.Run("back", "tap btnExportOptions", "check nameLast", "tap saveOptionsButton");
            string export = AppHost.Run("tap btnExportResponses", "dialog positive");
            Assert.Contains("act=android.intent.action.SEND typ=message/rfc822", export);
            string csv = File.ReadAllText(Directory.GetFiles(HomeActivity.getDirectoryPath(), "Survey_*.csv").Single());
            Assert.Contains(",JANE,", csv);
            Assert.Contains(",\"second@example.com, at the door\",", csv);
            Assert.DoesNotContain("SMITH", csv);

            Assert.Contains("Toast: Incorrect pin", AppHost.Run("tap btnDeleteResponses", "type etPincode 1111", "dialog positive"));
            Assert.Contains("lvResponses ListView 0 rows", AppHost.Run("tap btnDeleteResponses", "type etPincode 5678", "dialog positive", "dialog positive"));

            // Back on the responses screen, the list and its export hold no deleted answer.
            Assert.Contains("lvQuestions ListView 0 rows", AppHost.Run("back"));
            AppHost.Run("tap btnExportResponses");
            string latest = new DirectoryInfo(HomeActivity.getDirectoryPath()).GetFiles("Survey_*.csv").OrderBy(f => f.LastWriteTimeUtc).Last().FullName;
            Assert.DoesNotContain("second@example.com", File.ReadAllText(latest));
        }
    }
}

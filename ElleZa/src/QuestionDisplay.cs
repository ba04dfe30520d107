/*
 * Groups one questionnaire question's widgets (prompt, text response and option spinner) with its
 * questionnaire ID, type string and required flag; every field starts at zero, empty, false or
 * null.
 */
using Android.Widget;
using Java.Lang;
using Java.Util;
namespace ElleZa
{
    public class QuestionDisplay
    {
        public int QuestionnaireID = 0;
        public TextView questionPrompt = null;
        public EditText questionResponse = null;
        public Spinner questionOptions = null;
        public string questionType = "";
        public bool required = false;
        public QuestionDisplay()
        {
        }
    }
}

/*
 * Extends the shared form base with one string, NextMode, which is stored and returned unchecked,
 * even when null.
 */
using System.Windows.Forms;
using System.Drawing.Printing;


namespace CYTAVIO.StudyClient
{
    public class FormClassBase:CYTAVIO.Controls.FormBase
    {
        private string nextMode;

        public string NextMode
        {
            get { return nextMode; }
            set { nextMode = value; }
        }
    }
}

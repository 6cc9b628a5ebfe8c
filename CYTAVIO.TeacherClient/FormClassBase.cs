/*
 * Form base that only adds NextMode, a settable integer kept in _mode.
 */
using CYTAVIO.Controls;

namespace CYTAVIO.TeacherClient
{
    public class FormClassBase : FormBase
    {
        private int _mode;
        public int NextMode { get { return _mode; } set { _mode = value; } }
    }
}

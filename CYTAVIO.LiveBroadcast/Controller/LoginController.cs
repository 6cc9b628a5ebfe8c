/*
 * Wires a login form to this controller and gives it a new LoginModel, so the form and its
 * controller refer to each other.
 */
#region

using CYTAVIO.LiveBroadcast.ViewModel;

#endregion

namespace CYTAVIO.LiveBroadcast.Controller
{
    public class LoginController
    {
        #region Constructors

        public LoginController(FormLogin form)
        {
            Form = form;
            Form.Controller = this;
            Form.ViewModel = new LoginModel();
        }

        #endregion

        #region Properties

        public FormLogin Form { get; private set; }

        #endregion
    }
}

/*
 * Wraps a user for list display, joining name1 and name2 with no separator.
 */
using SynoTec.Model.User;

namespace SoldaLix.ViewModel
{
    class SelectUserModel
    {
        public UserBase User { get; set; }

        public string Name
        {
            get
            {
                return User.name1 + User.name2;
            }
        }
    }
}

/*
 * Helper user record that adds login fields and display-name variants to UserBase.
 */
using System;
using SynoTec.Util;

namespace SynoTec.Model.User
{
    [Serializable]
    public class Helper : UserBase
    {
        public string user = "";
        public string pass = "<DEFAULT_PASSWORD_HASH>";
        /// <summary>
        /// level indexes PeldevexRoleManager.PermissionLevel in GetRoleName; the default is 32.
        /// </summary>
        public byte level = 32;

        public string GetRoleName()
        {
            return PeldevexRoleManager.PermissionLevel[level];
        }

        public string GetName(HlpViewType hvt)
        {
            switch (hvt)
            {
                // Joins the names with no space, unlike UserBase.GetName.
                case HlpViewType.Fullname: return name1 + name2;
                case HlpViewType.Nickname:
                    if (String.IsNullOrEmpty(nickname))
                    {
                        // Without a nickname, only name1 is shown.
                        return name1;
                    }
                    else
                    {
                        return nickname;
                    }
                case HlpViewType.HPlus: return name1 + "H";
                // Unhandled view types yield null.
                default: return null;
            }
        }
    }
}

/*
 * User record that adds codes, flags and display-name variants to UserBase.
 */
using System;
using SynoTec.Util;

namespace SynoTec.Model.User
{
    [Serializable]
    public class Riyou : UserBase
    {
        public int psbcd = -1;
        public string seqcd = "";
        public bool syukflag = true;
        public bool mailflag = true;

        public bool IsSpScd()
        {
            // psbcd starts at -1, so IsSpScd is true for a new Riyou until psbcd is set.
            return psbcd == -1;
        }

        public string GetName(RiyViewType rvt)
        {
            switch (rvt)
            {
                case RiyViewType.Fullname: return name1 + name2;
                case RiyViewType.Nickname:
                    if (String.IsNullOrEmpty(nickname))
                    {
                        // Without a nickname the full name is used, unlike Helper, which falls
                        // back to name1 alone.
                        return name1 + name2;
                    }
                    else
                    {
                        return nickname;
                    }
                case RiyViewType.RPlus: return name1 + "R";
                // Unhandled view types yield null.
                default: return null;
            }
        }
    }
}

/*
 * Abstract base holding the id, gender, nouse flag, and the name and contact strings shared by
 * Helper and Riyou.
 */
using System;

namespace SynoTec.Model.User
{
    [Serializable]
    public abstract class UserBase
    {
        public int id;
        public byte gender;
        public byte nouse;

        public string name1 = "";
        public string name2 = "";
        public string kana = "";
        public string nickname = "";
        public string mail = "";
        public string memo = "";

        public virtual string GetName()
        {
            // For example, name1 "A" with name2 "B" gives "A B", and an empty name2 gives just
            // "A".
            return (name2 == "") ? name1 : (name1 + " " + name2);
        }
    }
}

/*
 * Wraps a Helper for saving and deletion through HelperRepository and stores passwords as base64
 * SHA-1 hashes of their ASCII bytes. A deep clone of the last loaded or saved state is kept, so
 * Update receives both versions and a password is rehashed only when it has changed. Every write
 * ends with PeldevexUtil.UpdateEditFlagMst().
 */
using System;
using System.Security.Cryptography;
using System.Text;
using SynoTec.Model.User;
using SynoTec.Repository.User;
using SynoTec.Util;

namespace SynoTec.Domain
{
    public class HelperEx
    {
        private Helper originalHelper = null;
        private readonly HelperRepository helperRepository = new HelperRepository();

        public bool Exists { get; private set; }
        public Helper Helper { get; private set; }

        public HelperEx()
        {
            Exists = false;
            Helper = new Helper();
        }

        public HelperEx(Helper h)
        {
            Exists = true;
            Helper = h;
            originalHelper = h.DeepClone();
        }

        public bool PasswordEqualWith(string pwd)
        {
            // Hashes the candidate and compares it with the stored hash; a null pwd makes
            // Encoding.GetBytes throw ArgumentNullException.
            return EncryptedPassword(pwd) == Helper.pass;
        }

        public void Delete()
        {
            if (!Exists)
            {
                return;
            }
            
            helperRepository.Delete(Helper);
            Exists = false;

            PeldevexUtil.UpdateEditFlagMst();
        }

        public void Save()
        {
            if (Exists)
            {
                // Comparing with the saved hash keeps an untouched password from being hashed
                // twice. For example, a stored hash H left as H is not rehashed, while a newly
                // typed value is.
                if (Helper.pass != originalHelper.pass)
                {
                    Helper.pass = EncryptedPassword(Helper.pass);
                }
                helperRepository.Update(Helper, originalHelper);
            }
            else
            {
                Helper.pass = EncryptedPassword(Helper.pass);
                helperRepository.Add(Helper);
                Exists = true;
            }

            PeldevexUtil.UpdateEditFlagMst();
            // Refreshing the clone after hashing makes the next Save compare against the stored
            // hash.
            originalHelper = Helper.DeepClone();
        }

        public static int GetNewId()
        {
            using (HelperRepository r = new HelperRepository())
            {
                return r.GetNewId();
            }
        }

        public static void AddRange(Helper[] list)
        {
            foreach (Helper h in list)
            {
                // Hashes in place, so the caller's array holds hashes afterwards.
                h.pass = EncryptedPassword(h.pass);
            }

            using (HelperRepository r = new HelperRepository())
            {
                r.AddRange(list);
            }

            PeldevexUtil.UpdateEditFlagMst();
        }

        public static string EncryptedPassword(string src)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(src);
            return Convert.ToBase64String(SHA1.Create().ComputeHash(bytes));
        }
    }
}

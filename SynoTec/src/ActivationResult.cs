/*
 * Carries the outcome of an activation as a plain serializable record: one result string, a
 * remaining-day count and four further strings, with no behaviour of its own.
 */
namespace SynoTec
{
    using System;
    [System.Serializable]
    public class ActivationResult
    {
        public string Result { get; set; }      // ライセンスの有効可否
        public int DaysLeft { get; set; }       // ライセンス有効残日数
        public string UsrInfo { get; set; }     // ユーザー登録情報
        public string NewCrt { get; set; }      // 作成したCRT鍵
        public string NewCod { get; set; }      // 作成したコード鍵
        public string NewKey { get; set; }      // 作成したライセンス鍵
    }
}

/*
 * Exports a month's PSB data from its Access file against the internal database, either as a check
 * whose rows fill the list view or as a committed run whose rows go out through the background
 * worker's progress report. Both paths collect their result rows as string arrays in one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.IO;

namespace Peldevex
{
    public partial class PsbImpExp : Form
    {
        private void PsbExpExecEx(int y, int m, bool onlychk = false)
        {

            string mdbfile = PeldevexUtil.GetPsbJName(psbYm.Item1, psbYm.Item2, ".mdb");
            string ldbfile = PeldevexUtil.GetPsbJName(psbYm.Item1, psbYm.Item2, ".ldb");
            // An existing .ldb lock file means the database is still open elsewhere, so only a
            // real export stops here.
            if (!onlychk && File.Exists(ldbfile))
            {
                System.Windows.Forms.MessageBox.Show("PSBの編集画面を閉じてから再度実行してください。", "確認");
                return;
            }

            var opex = new List<string[]>();
            var src = new PeldevexDbCore();
            if (!src.Open(mdbfile)) return;
            var dest = new PeldevexDbCore(PeldevexUtil.peldevex_config); //内部DB
            if (onlychk)
            {
                // The check pass runs without a transaction.
                ExportPsbSkdEx(dest, src, opex, y, m, null);
            }
            else
            {
                // The transaction belongs to the source file only; on any exception it is rolled
                // back and the error becomes an ERR row instead of propagating.
                dynamic trt = src.GetTransaction();
                using (trt)
                {
                    try
                    {
                        ExportPsbSkdEx(dest, src, opex, y, m, trt);
                        trt.Commit();
                    }
                    catch (Exception ex)
                    {
                        trt.Rollback();
                        opex.Add(new[] { "ERR", "エクスポート失敗", ex.Message });
                    }

                }
            }
            src.Close();
            dest.Close();

            if (onlychk)
            {
                label1.Text = "自立支援計画データエクスポート確認";
                listView1.Items.AddRange(opex.Select(n => new ListViewItem(n)).ToArray());
                // Only the check path clears the busy flag here.
                isProcessing = false;
            }
            else
            {
                backgroundWorker1.ReportProgress(0, Tuple.Create("自立支援計画データエクスポート", opex.ToArray()));
            }

        }

    }
}

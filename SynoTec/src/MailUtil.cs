/*
 * Builds and sends schedule emails to helpers through SMTP, and makes the encrypted ticket strings
 * placed in their web links. MakeScdMail fills the per-event template through MakeMailBody for
 * each qualifying helper. It then wraps the result in the day template and returns SendHelper
 * objects holding a text and an HTML body. The SendScdMail overloads send those objects and delete
 * the matching scdupdate rows. SendPrevScdMail, SendInMail and SendOutMail each send one message
 * about a single event. Every send path goes through SendMails or SendMail, where a non-empty
 * TestTo replaces the recipient.
 */
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Repository.Schedule;
using SynoTec.Repository.User;
using SynoTec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace SynoTec {
	public static class MailUtil {
		/// <summary>
		/// Returns true only when User and Pass contain non-whitespace text and Addr and SendSvr
		/// are non-empty; a null settings object gives false.
		/// </summary>
		public static bool IsValid(this MailSettings cfg) {
			if (cfg == null) {
				return false;
			}

			if (!string.IsNullOrWhiteSpace(cfg.User)
					&& !string.IsNullOrWhiteSpace(cfg.Pass) && !string.IsNullOrEmpty(cfg.Addr)
					&& !string.IsNullOrEmpty(cfg.SendSvr)) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Fills the placeholders of one event template and returns the new text. As a side effect,
		/// dokhlps is cleared and left holding the companion-helper block, so callers can test its
		/// length afterwards. For example, sthm 930 and edhm 1200 are written as "9:30～12:00".
		/// Where a value is missing, the placeholder is removed together with its leading newline,
		/// so no blank line is left behind.
		/// </summary>
		private static string MakeMailBody(string body, int hlp, RiyouEvent re, StringBuilder dokhlps) {
			body = body.Replace("{{時間}}", string.Format("{0}:{1:00}～{2}:{3:00}",
				re.sthm / 100, re.sthm % 100, re.edhm / 100, re.edhm % 100));

			var rtv = PeldevexUtil.peldevex_config2.RiyouViewType;
			var riou = PeldevexCache.GetRiyouByID(re.riy);
			var s = PeldevexCache.GetService(re.srv);
			body = body.Replace("{{利用者姓名}}", riou.GetName(rtv));
			// When the IsSpScd check on riou is true, the service placeholder and its surrounding
			// parentheses are dropped instead of being filled.
			if (riou.IsSpScd())
				body = body.Replace("({{サービス名}})", "");
			else
				body = body.Replace("{{サービス名}}", s.txtS);
			if (!string.IsNullOrEmpty(re.memo1)) {
				body = body.Replace("{{事前メモ}}", re.memo1.TrimEnd());
			} else {
				body = body.Replace("\n{{事前メモ}}", "");
			}

			dokhlps.Clear();
			// Lists every helper attending the event except the recipient (hlp), one per line.
			foreach (int h in re.attend.Where(n => n.hlp != hlp).Select(n => n.hlp)) {
				dokhlps.AppendFormat("{0}ヘルパー\n", PeldevexCache.GetHelperByID(h).name1);
			}
			if (dokhlps.Length != 0) {
				body = body.Replace("{{同行ヘルパー=[同行ヘルパー]}}",
					dokhlps.Insert(0, "[同行ヘルパー]\n").ToString());
			} else {
				body = body.Replace("\n{{同行ヘルパー=[同行ヘルパー]}}", "");
			}
			return body;
		}

		/// <summary>
		/// Builds one SendHelper per helper that has content for the date. Helpers whose level is
		/// at or below TargetLevel*16 are skipped; when only_scd_upd_hlp is set, helpers without an
		/// scdupdate row for the day are skipped too. Two parallel builders are kept: sb for the
		/// text body and sb_forweb, which also carries in/out/report links. A helper gets a message
		/// only if they have events, day memos or a personal memo.
		/// </summary>
		public static SendHelper[] MakeScdMail(MailSettings cfg, DateTime date, Helper[] hlps, bool only_scd_upd_hlp) {
			var sends = new List<SendHelper>();
			var riys = new List<int>();
			var sb = new StringBuilder();
			var sb_forweb = new StringBuilder();
			var sb_scdtime = new StringBuilder();
			var fmsb = new StringBuilder();
			// Packs the date as yyyymmdd in an int, the format used by the ymd columns and
			// queries.
			int ymd = date.Year * 10000 + date.Month * 100 + date.Day;
			var re_list = RiyouEventProvider.GetDayRiyouEventsA(ymd);
			int[] scdupdhlps = GetScdUpdateHlps(ymd);
			var FMowe = GetFreeMemos('r', (date.Year * 100 + date.Month), date.Day);
			var FMmyw = GetFreeMemos('h', (date.Year * 100 + date.Month), date.Day);
			foreach (var h in hlps) {
				if (h.level <= cfg.TargetLevel * 16) {
					continue;
				}
				// Binary search is valid because GetScdUpdateHlps returns its ids sorted by hlp.
				bool scdupd = Array.BinarySearch(scdupdhlps, h.id) >= 0;
				if (only_scd_upd_hlp && !scdupd) {
					continue;
				}
				sb.Clear();
				sb_forweb.Clear();
				// Flattens the events to their attendance rows and keeps the events this helper
				// attends.
				foreach (var re in re_list.SelectMany(a => a.attend, (a, b) => new { a, b })
					.Where(a => a.b.hlp == h.id).Select(a => a.a)) {
					Riyou riou = PeldevexCache.GetRiyouByID(re.riy);
					// The user is recorded before the mailflag check, so that user's free memo can
					// still appear even when the event itself is left out.
					if (!riys.Contains(re.riy)) {
						riys.Add(re.riy);
					}
					if (riou.mailflag == false) {
						continue;
					}
					var sub = cfg.ScdRepeatBody;
					sub = MakeMailBody(sub, h.id, re, fmsb);
					if (sb.Length != 0) {
						sb.Append("\n");
						sb_forweb.Append("\n");
					}
					sb.Append(sub);
					sb_forweb.Append(sub);
					// fmsb was just filled by MakeMailBody; when it is empty but a memo exists, an
					// extra newline is added after the event.
					if (fmsb.Length == 0
							&& !string.IsNullOrEmpty(re.memo1)) {
						sb.Append("\n");
						sb_forweb.Append("\n");
					}
					if (!riou.IsSpScd()) {
						sb_forweb.Append("\n");
						if (cfg.InOutCheck) {
							// Every link carries a ticket from GetTicketCode that encodes the
							// helper and event ids.
							sb_forweb.AppendFormat("<a href=\"{0}in.php?ticket={1}\">開始</a> ",
								cfg.Url, GetTicketCode(cfg, h.id, re.id));
							sb_forweb.AppendFormat("<a href=\"{0}out.php?ticket={1}\">終了</a> ",
								cfg.Url, GetTicketCode(cfg, h.id, re.id));
						}
						sb_forweb.AppendFormat("<a href=\"{0}report.php?ticket={1}\">報告</a>\n\n",
							cfg.Url, GetTicketCode(cfg, h.id, re.id));
					}
				}
				// A helper with a schedule update but no mailable events still gets the
				// no-schedule text. ScdNoneBody is used as a DateTime format string.
				if (scdupd && sb.Length == 0) {
					sb.Append(date.ToString(cfg.ScdNoneBody)).Append("\n");
					sb_forweb.Append(date.ToString(cfg.ScdNoneBody)).Append("\n");
				}
				sb_scdtime.Clear();
				// riys holds the users seen for this helper's events and is cleared afterwards, so
				// each helper only sees memos for their own users.
				foreach (int riy_id in riys) {
					var rtv = PeldevexUtil.peldevex_config2.RiyouViewType;
					var riou = PeldevexCache.GetRiyouByID(riy_id);
					string mymemo = FMowe.Where(n => n.hrid == riy_id)
						.Select(n => n.memo).FirstOrDefault();
					if (mymemo != null) {
						sb_scdtime.AppendFormat("{0}\n{1}\n\n", riou.GetName(rtv), mymemo.TrimEnd());
					}
				}
				riys.Clear();

				string mymemo2 = FMmyw.Where(n => n.hrid == h.id)
					.Select(n => n.memo).FirstOrDefault();
				if (sb.Length != 0 || sb_scdtime.Length != 0 || mymemo2!=null) {
					var sub = cfg.ScdBody;
					sub = sub.Replace("{{ヘルパー姓}}", h.name1);
					if (cfg.ShowRiyFreeMemo && sb_scdtime.Length != 0) {
						// Strips the final "\n\n" of the last memo entry before the heading is put
						// in front.
						sub = sub.Replace("{{利用者フリーメモ=利用者フリーメモ}}",
							sb_scdtime.Remove(sb_scdtime.Length - 2, 2)
								.Insert(0, "利用者フリーメモ\n").ToString());
					} else {
						sub = sub.Replace("\n{{利用者フリーメモ=利用者フリーメモ}}\n", "");
					}
					if (mymemo2!=null) {
						sub = sub.Replace("{{ヘルパーフリーメモ=ヘルパーフリーメモ}}",
							"ヘルパーフリーメモ\n" + mymemo2.TrimEnd());
					} else {
						sub = sub.Replace("\n{{ヘルパーフリーメモ=ヘルパーフリーメモ}}\n", "");
					}
					if (cfg.SvcSetTop != "") {
						sub = sub.Replace("{{定型文前}}", cfg.SvcSetTop);
					} else {
						sub = sub.Replace("\n{{定型文前}}\n", "");
					}
					if (cfg.SvcSetBottom != "") {
						sub = sub.Replace("{{定型文後}}", cfg.SvcSetBottom);
					} else {
						sub = sub.Replace("\n{{定型文後}}", "");
					}
					SendHelper sendhlp = new SendHelper(h);
					sends.Add(sendhlp);
					string txt;
					string htm;
					// No web link is added when Url is empty or the body contains the no-schedule
					// text. Substring(5) requires ScdNoneBody to be at least five characters long.
					if (string.IsNullOrEmpty(cfg.Url)
							|| sb.ToString().Contains(cfg.ScdNoneBody.Substring(5))) {
						sub = sub.Replace("\n{{ネット閲覧}}\n", "");
						txt = htm = sub;
					} else {
						// The login ticket depends on the date and the helper id, so each helper
						// gets a per-day link to r.php.
						string id = GetLoginTicketCode(cfg, date, h.id);
						txt = sub.Replace(
							"{{ネット閲覧}}",
							String.Format("{0}r.php?id={1}", cfg.Url, id));
						htm = sub.Replace(
							"{{ネット閲覧}}",
							String.Format("<a href=\"{0}r.php?id={1}\">1日のスケジュール一覧</a>", cfg.Url, id));
					}
					if (sb.Length == 0) {
						txt = txt.Replace("\n{{※繰返※}}\n", "");
						htm = htm.Replace("\n{{※繰返※}}\n", "");
					} else {
						// Drops one trailing character from each builder before it replaces the
						// repeat placeholder.
						sb.Remove(sb.Length - 1, 1);
						sb_forweb.Remove(sb_forweb.Length - 1, 1);
						txt = txt.Replace("{{※繰返※}}", sb.ToString());
						htm = htm.Replace("{{※繰返※}}", sb_forweb.ToString());
					}
					sendhlp.txt = txt;
					sendhlp.htm = htm;
				}
			}
			return sends.ToArray();
		}

		/// <summary>
		/// Sends prepared messages with one SMTP connection, reporting progress 0 before and 1
		/// after each helper. The worker's cancellation flag is checked between helpers. The
		/// scdupdate row is deleted after each helper even when that helper has no mail address, so
		/// it is not picked again.
		/// </summary>
		public static void SendScdMail(MailSettings cfg,
				DateTime date, SendHelper[] sends, BackgroundWorker bw) {
			int ymd = date.Year * 10000 + date.Month * 100 + date.Day;
			string subject = date.ToString(cfg.ScdSubject);
			using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config)) {
				using (var sc = new SmtpClient(cfg.SendSvr, cfg.SendSvrPort)) {
					sc.EnableSsl = true;
					sc.Credentials = new NetworkCredential(cfg.User, cfg.Pass);
					foreach (SendHelper sh in sends) {
						if (bw.CancellationPending) {
							return;
						}
						bw.ReportProgress(0, sh);
						if (sh.h.mail != "") {
							SendMails(sc, cfg, sh.h.mail, subject, sh.txt, sh.htm);
							sh.sent = true;
						}
						db.ExecSqlQuery(String.Format(
							"DELETE FROM scdupdate WHERE hlp={0} AND ymd={1};", sh.h.id, ymd));
						bw.ReportProgress(1, sh);
					}
				}
			}
		}

		/// <summary>
		/// Builds the messages itself from GetHelpers and sends them all on one connection. Deletes
		/// for the scdupdate rows are batched into one SQL statement run after every send. If a
		/// send throws, none of the deletes run.
		/// </summary>
		public static SendHelper[] SendScdMail(MailSettings cfg,
				DateTime date, bool only_scd_upd_hlp) {
			var sb = new StringBuilder();
			int ymd = date.Year * 10000 + date.Month * 100 + date.Day;
			string subject = date.ToString(cfg.ScdSubject);
			SendHelper[] sends = MakeScdMail(cfg, date, GetHelpers(), only_scd_upd_hlp);
			using (SmtpClient sc = new SmtpClient(cfg.SendSvr, cfg.SendSvrPort)) {
				sc.EnableSsl = true;
				sc.Credentials = new NetworkCredential(cfg.User, cfg.Pass);
				foreach (SendHelper sh in sends) {
					sb.AppendFormat("DELETE FROM scdupdate WHERE hlp={0} AND ymd={1};",
						sh.h.id, ymd);
					if (sh.h.mail != "") {
						SendMails(sc, cfg, sh.h.mail, subject, sh.txt, sh.htm);
						sh.sent = true;
					}
				}
			}
			if (sb.Length != 0) {
				using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config)) {
					db.ExecSqlQuery(sb.ToString());
				}
			}
			return sends;
		}

		/// <summary>
		/// Sends a reminder for events starting exactly PrevMinute minutes from time. For example,
		/// 8:45 with PrevMinute 15 looks for events whose sthm is 900 on that date. Only the first
		/// such event per helper is used. A new SMTP connection is opened for each helper with a
		/// mail address.
		/// </summary>
		public static SendHelper[] SendPrevScdMail(MailSettings cfg, DateTime time) {
			var sendhlps = new List<SendHelper>();
			var sb = new StringBuilder();
			DateTime priortime = time.AddMinutes(cfg.PrevMinute);
			var ymd = priortime.Year * 10000 + priortime.Month * 100 + priortime.Day;
			var sthm = priortime.Hour * 100 + priortime.Minute;
			var hlps = GetHelpers();
			var re_list = RiyouEventProvider.GetDayRiyouEventsA(ymd);
			foreach (var hlp in hlps) {
				if (hlp.level <= cfg.TargetLevel * 16) {
					continue;
				}
				var re
					= re_list.Where(a => a.sthm == sthm)
					.SelectMany(a => a.attend, (a, b) => new { a, b })
					.Where(a => a.b.hlp == hlp.id).Select(a => a.a).FirstOrDefault();
				if (re == null) {
					continue;
				}

				Riyou riou = PeldevexCache.GetRiyouByID(re.riy);
				if (riou.mailflag == false) {
					continue;
				}

				string sendsub;
				// The subject gets a ";I;event id;helper id" suffix only when in/out tracking
				// applies to this event.
				if (cfg.InOutCheck && !riou.IsSpScd()) {
					sendsub = string.Format("{0};I;{1};{2}",
						cfg.PriorSubject, re.id, hlp.id);
				} else {
					sendsub = cfg.PriorSubject;
				}
				string body = cfg.PriorBody;
				body = body.Replace("{{ヘルパー姓}}", hlp.name1);
				body = body.Replace("{{分前}}", cfg.PrevMinute.ToString());
				body = MakeMailBody(body, hlp.id, re, sb);
				string sendtxt, sendhtm;
				// Both bodies start with the management placeholder removed. For non-IsSpScd
				// events the HTML body is rebuilt with links, and the text body gets InPriorBody
				// only when InOutCheck is on.
				sendhtm = sendtxt = body.Replace("\n{{開始終了管理}}", "");
				if (!riou.IsSpScd()) {
					var sub = new StringBuilder();
					sub.Append("\n");
					if (cfg.InOutCheck) {
						sendtxt = body.Replace("{{開始終了管理}}", cfg.InPriorBody);
						sub.Append(cfg.InPriorBody.Replace("\n", ""));
						sub.Append("\nまたは、下記リンクから報告して下さい。\n");
						sub.AppendFormat("<a href=\"{0}in.php?ticket={1}\">開始</a> ",
							cfg.Url, GetTicketCode(cfg, hlp.id, re.id));
						sub.AppendFormat("<a href=\"{0}out.php?ticket={1}\">終了</a> ",
							cfg.Url, GetTicketCode(cfg, hlp.id, re.id));
					}
					sub.AppendFormat("<a href=\"{0}report.php?ticket={1}\">報告</a>",
						cfg.Url, GetTicketCode(cfg, hlp.id, re.id));
					sendhtm = body.Replace("{{開始終了管理}}", sub.ToString());
				}
				var sendhlp = new SendHelper(hlp);
				sendhlps.Add(sendhlp);
				if (hlp.mail != "") {
					using (SmtpClient sc = new SmtpClient(cfg.SendSvr, cfg.SendSvrPort)) {
						sc.EnableSsl = true;
						sc.Credentials = new NetworkCredential(cfg.User, cfg.Pass);
						SendMails(sc, cfg, hlp.mail, sendsub, sendtxt, sendhtm);
						sendhlp.sent = true;
					}
				}
			}
			return sendhlps.ToArray();
		}

		public static void SendInMail(MailSettings cfg, int scd, int hlp, int inhm) {
			string mail_to = PeldevexCache.GetHelperByID(hlp).mail;
			// The subject is tagged ";O;" with the event and helper ids, while SendOutMail uses
			// the bare PriorSubject.
			string mail_title = string.Format("{0};O;{1};{2}", cfg.PriorSubject, scd, hlp);
			string mail_body = cfg.InBody;
			mail_body = mail_body.Replace("{{時刻}}", string.Format("{0}:{1:00}", inhm / 100, inhm % 100));
			SendMail(cfg, mail_to, mail_title, mail_body);
		}

		public static void SendOutMail(MailSettings cfg, int scd, int hlp, int outhm) {
			string mail_to = PeldevexCache.GetHelperByID(hlp).mail;
			string mail_title = cfg.PriorSubject;
			string mail_body = cfg.OutBody;
			mail_body = mail_body.Replace("{{時刻}}", string.Format("{0}:{1:00}", outhm / 100, outhm % 100));
			SendMail(cfg, mail_to, mail_title, mail_body);
		}

		/// <summary>
		/// Sends a plain-text message to the ErrorNotify address, without the TestTo redirect.
		/// </summary>
		public static void FwdMail(MailSettings cfg, string subject, string body) {
			using (var mm = new MailMessage())
			using (var sc = new SmtpClient(cfg.SendSvr, cfg.SendSvrPort)) {
				mm.To.Add(cfg.ErrorNotify);
				mm.From = new MailAddress(cfg.Addr);
				mm.Subject = subject;
				mm.Body = body;
				sc.EnableSsl = true;
				sc.Credentials = new NetworkCredential(cfg.User, cfg.Pass);
				sc.Send(mm);
			}
		}

		public static void SendMail(MailSettings cfg, string strTo, string subject, string body) {
			if (!string.IsNullOrEmpty(cfg.TestTo)) {
				strTo = cfg.TestTo;
			}

			using (var mm = new MailMessage())
			using (var sc = new SmtpClient(cfg.SendSvr, cfg.SendSvrPort)) {
				mm.To.Add(strTo);
				mm.From = new MailAddress(cfg.Addr);
				mm.Subject = subject;
				mm.Body = body;
				sc.EnableSsl = true;
				sc.Credentials = new NetworkCredential(cfg.User, cfg.Pass);
				sc.Send(mm);
			}
		}

		/// <summary>
		/// Uses the caller's SmtpClient, so one connection serves many messages. The subject is
		/// sent as an RFC 2047 Base64 encoded word. When MailType is 1, an HTML alternate view is
		/// added in which each newline gets a "&lt;br&gt;" tag.
		/// </summary>
		public static void SendMails(SmtpClient sc, MailSettings cfg, 
				string mail_to, string mail_title, string mail_body_txt, string mail_body_htm) {
			if (!string.IsNullOrEmpty(cfg.TestTo)) {
				mail_to = cfg.TestTo;
			}


			using (var mm = new MailMessage()) {
				mm.To.Add(mail_to);
				mm.From = new MailAddress(cfg.Addr);
				mm.Subject = GetBase64String(mail_title, Encoding.UTF8);
				mm.Body = mail_body_txt;
				if (cfg.MailType == 1) {
					mm.IsBodyHtml = true;
					mail_body_htm = string.Format("<html><body>{0}</body></html>", mail_body_htm.Replace("\n", "<br>\n"));
					AlternateView av = AlternateView.CreateAlternateViewFromString(
						mail_body_htm, null, "text/html");
					mm.AlternateViews.Add(av);
				}
				sc.Send(mm);
			}
		}

		private static string GetBase64String(string str, Encoding encoding) {
			// Produces "=?utf-8?B?...?=" for UTF-8, since BodyName supplies the charset label.
			return String.Format("=?{0}?B?{1}?=", encoding.BodyName, Convert.ToBase64String(encoding.GetBytes(str)));
		}

		/// <summary>
		/// Returns the SHA-1 digest as 40 lowercase hex characters.
		/// </summary>
		private static string EncryptSHA1(string str) {
			byte[] buf = Encoding.UTF8.GetBytes(str);
			using (var cspSha1 = SHA1.Create()) {
				return BitConverter.ToString(cspSha1.ComputeHash(buf)).ToLower().Replace("-", "");
			}
		}

		/// <summary>
		/// Encrypts with the Rijndael defaults (128-bit block, CBC, PKCS7) and a fresh random IV.
		/// Returns the Base64 ciphertext and the IV as 32 hex characters. The key bytes are padded
		/// or cut to 32, so a 40-character SHA-1 hex key keeps its first 32 characters, giving
		/// AES-256.
		/// </summary>
		private static Tuple<string, string> EncryptAES(string str, string key) {
			byte[] source = Encoding.UTF8.GetBytes(str);
			byte[] keyBuf = Encoding.UTF8.GetBytes(key);
			Array.Resize(ref keyBuf, 32);

			using (var rijndael = new RijndaelManaged()) {
				rijndael.Key = keyBuf;
				using (var encryptor = rijndael.CreateEncryptor()) {
					return Tuple.Create(
						Convert.ToBase64String(
							encryptor.TransformFinalBlock(source, 0, source.Length)),
						BitConverter.ToString(rijndael.IV).ToLower().Replace("-", ""));
				}
			}
		}

		/// <summary>
		/// The AES key comes from the date and the SMTP server name, so a link only decrypts with
		/// the same date and server.
		/// </summary>
		static string GetLoginTicketCode(MailSettings cfg, DateTime date, int hlp) {
			string key = EncryptSHA1(string.Format("{0}{1}",
				date.ToString("yyyy/MM/dd"), cfg.SendSvr));
			var t = EncryptAES(String.Format("{0}A{1}B",
				date.ToString("yyyyMMdd"), hlp), key);
			// Output format is the IV hex, then the count of stripped '=' padding characters, then
			// the Base64 text without padding. For example, "5,12," is 5 bytes and pads to one
			// 16-byte block, or 24 Base64 characters ending "==". The ticket is then 32 hex
			// characters, "2" and 22 characters, escaped for use in a URL.
			string fixed_64string_s = t.Item1.TrimEnd('=');
			return Uri.EscapeDataString(string.Format("{0}{1}{2}",
				t.Item2, t.Item1.Length - fixed_64string_s.Length, fixed_64string_s));
		}

		static string GetTicketCode(MailSettings cfg, int hlp, int skd) {
			// Unlike the login ticket, this key is the same for every date and server; the
			// plaintext is "hlp,skd,".
			string key = EncryptSHA1("TICKET_KEY_PLACEHOLDER");
			var t = EncryptAES(String.Format("{0},{1},", hlp, skd), key);
			string fixed_64string_s = t.Item1.TrimEnd('=');
			return Uri.EscapeDataString(string.Format("{0}{1}{2}",
				t.Item2, t.Item1.Length - fixed_64string_s.Length, fixed_64string_s));
		}

		/// <summary>
		/// Matches continuation lines of a multi-line SMTP reply such as "250-SIZE", whose code is
		/// followed by a hyphen.
		/// </summary>
		static Regex regex = new Regex("^[0-9]{3}-");

		/// <summary>
		/// Tests the server by hand. It expects a 220 greeting, 250 for HELO and 220 for STARTTLS,
		/// then upgrades the same socket to TLS. It sends EHLO and reads reply lines until one
		/// without a hyphen after the code, then sends QUIT. A wrong reply code throws
		/// InvalidOperationException; reaching the end returns true.
		/// </summary>
		public static bool TestMail(MailSettings cfg) {
			using (var b = new TcpClient()) {
				b.Connect(cfg.SendSvr, cfg.SendSvrPort);
				using (NetworkStream s = b.GetStream()) {
					using (StreamReader ss = new StreamReader(s)) {
						using (StreamWriter sw = new StreamWriter(s)) {
							sw.AutoFlush = true;
							using (SslStream ts = new SslStream(s)) {
								if (!ss.ReadLine().StartsWith("220")) {
									throw new InvalidOperationException("SMTP Server did not respond to connection request");
								}
								sw.WriteLine("HELO " + Dns.GetHostName());
								if (!ss.ReadLine().StartsWith("250")) {
									throw new InvalidOperationException("SMTP Server did not respond to HELO request");
								}
								sw.WriteLine("STARTTLS");
								if (!ss.ReadLine().StartsWith("220")) {
									throw new InvalidOperationException("SMTP Server did not respond to STARTTLS request");
								}
								ts.AuthenticateAsClient(cfg.SendSvr);
								using (StreamReader rr = new StreamReader(ts))
								using (StreamWriter rw = new StreamWriter(ts)) {
									rw.AutoFlush = true;
									rw.WriteLine("EHLO " + cfg.SendSvr);
									string line;
									do {
										line = rr.ReadLine();
										Console.WriteLine(line);
									} while (regex.IsMatch(line));
									rw.WriteLine("QUIT");
									line = rr.ReadLine();
									Console.WriteLine(line);
									return true;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads helpers whose level is below 112 and whose nouse flag is 0.
		/// </summary>
		public static Helper[] GetHelpers() {
			StringBuilder sb = new StringBuilder(128);
			sb.Append("SELECT ").Append(string.Join(",", HelperRepository.TableColumns));
			sb.Append(" FROM ").Append("helper");
			sb.Append(" WHERE level < 112 AND nouse=0");
			using (var r = new HelperRepository()) {
				return r.FindAll(sb.ToString());
			}
		}

		/// <summary>
		/// Ids come back sorted, which MakeScdMail relies on for its binary search.
		/// </summary>
		public static int[] GetScdUpdateHlps(int ymd) {
			var query = string.Format(
				"SELECT hlp FROM scdupdate WHERE ymd={0} ORDER BY hlp", ymd);
			var rids = new List<int>();
			using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config)) {
				using (var rd = db.GetSqlReader(query)) {
					while (rd.Read()) {
						rids.Add(rd.GetInt32(0));
					}
				}
			}
			return rids.ToArray();
		}

		/// <param name="type">r:利用者, h:ヘルパー</param>
		public static FreeMemo[] GetFreeMemos(char type, int ym, int d) {
			StringBuilder sb = new StringBuilder(128);
			sb.Append("SELECT ").Append(string.Join(",", FreeMemoRepository.TableColumns));
			sb.Append(" FROM ").Append("freememo");
			sb.AppendFormat(" WHERE type='{0}' AND ymc BETWEEN '{1}00' AND '{1}99' AND day={2}",
				type,ym, d);
			using (var r = new FreeMemoRepository()) {
				return r.FindAll(sb.ToString());
			}
		}

		/// <summary>
		/// Returns the memo of one user or helper for a day, or null when the scalar query gives no
		/// row.
		/// </summary>
		private static string GetFreeMemo(char type, int hrid, int ym, int d) {
			string ret = null;
			var query = string.Format(
				"SELECT memo FROM freememo WHERE type='{0}' AND hrid={1} AND ymc BETWEEN '{2}00' AND '{2}99' AND day={3}",
				type, hrid, ym, d);
			using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config)) {
				var o = db.ExecuteScalar(query);
				if (o != null) {
					ret = o.ToString();
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns the helpers on schedule scd other than hlp.
		/// </summary>
		private static int[] GetAttendHlps(int scd, int hlp) {
			var query = string.Format(
				"SELECT hlp FROM scdsub WHERE scd={0} AND hlp!={1}",
				scd, hlp);
			var rids = new List<int>();
			using (var db = new PeldevexDbCore(PeldevexUtil.peldevex_config)) {
				using (var rd = db.GetSqlReader(query)) {
					while (rd.Read()) {
						rids.Add(rd.GetInt32(0));
					}
				}
			}
			return rids.ToArray();
		}

		/// <summary>
		/// Finds the event on ymd that starts at sthm and has hlp among its scdsub rows.
		/// </summary>
		private static RiyouEvent GetRiyouEvent(int ymd, int hlp, int sthm) {
			StringBuilder sb = new StringBuilder(160);
			sb.Append("SELECT t.").Append(string.Join(",t.", RiyouEventRepository.TableColumns));
			sb.Append(" FROM ").Append("scd").Append(" t");
			sb.Append(" JOIN ").Append("scdsub").Append(" t2 ON t2.scd = t.id");
			sb.AppendFormat(" WHERE t.ymd={0} AND t2.hlp={1} AND t.sthm={2}"
				+ " ORDER BY t.sthm", 
				ymd, hlp, sthm);
			using (var r = new RiyouEventRepository()) {
				return r.Find(sb.ToString());
			}
		}
	}
}

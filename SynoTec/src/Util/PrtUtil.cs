/*
 * Prepares and opens print previews for a WinForms WebBrowser, and manages an output folder under
 * the user's Personal folder. The static constructor creates that folder, copies the title image
 * and fills the CSS template before any static method or readonly field is first used.
 * MakePrintTemplate takes the print preview HTML from the ieframe resources, patches it and saves
 * it as PRINT_TEMPLATE. ShowPrintPreview hands that file to the browser when UsePrintTemplate is
 * set. CleanDirectory deletes the .html files there, the saved template included, so
 * MakePrintTemplate has to run again before a template preview. Template text files are read and
 * written as Shift_JIS, and their %%NAME%% placeholders are filled by SimpleTemplate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace SynoTec.Util
{
    public static class PrtUtil
    {
        public static readonly string PERSONAL_DIR = Environment.GetFolderPath(Environment.SpecialFolder.Personal);    // マイドキュメント
        /// <summary>
        /// Relative to PERSONAL_DIR. The trailing backslash makes Path.GetDirectoryName in
        /// InitializeDirectory return this folder itself rather than its parent.
        /// </summary>
        public const string SAVE_DIR = "selrodor\\peldevex\\";

        public const string TEMPLATE_DIR = @"template\";
        public const string CSS_IN = "styles.tpl.css";
        public const string CSS_OUT = "styles.css";
        /// <summary>
        /// Evaluated once, during type initialization, so a later change to LogoNameAppend does not
        /// change the file name used here.
        /// </summary>
        public static readonly string IMG_TITLE = string.Format("title{0}.png", SkdBuilder.PrintSettings.LogoNameAppend);
        public static readonly string PRINT_TEMPLATE = Path.Combine(PERSONAL_DIR, SAVE_DIR, "_printtemplate.html");

        /// <summary>
        /// The field initializers above run before this body, so InitializeDirectory already sees
        /// PERSONAL_DIR and IMG_TITLE set. An exception thrown here surfaces as a
        /// TypeInitializationException, and PrtUtil cannot be used after that.
        /// </summary>
        static PrtUtil()
        {
            // 初期処理
            InitializeDirectory();
        }

        /// <summary>印刷プレビューを開く</summary>
        public static void ShowPrintPreview(System.Windows.Forms.WebBrowser webBrowser)
        {
            // The template path goes in as the input argument of the print preview command, so the
            // browser builds its preview from the saved HTML instead of its built-in one.
            // MakePrintTemplate should have written that file beforehand.
            if (SkdBuilder.PrintSettings.UsePrintTemplate)
            {
                object url = PRINT_TEMPLATE;
                object empty = new object();
                ((Win32.IWebBrowser2)webBrowser.ActiveXInstance).ExecWB(Win32.OLECMDID.OLECMDID_PRINTPREVIEW, Win32.OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT, ref url, ref empty);
            }
            else
            {
                webBrowser.ShowPrintPreviewDialog();
            }
        }

        /// <summary>印刷プレビュー用テンプレートを作る</summary>
        public static void MakePrintTemplate()
        {
            // A major version below 6 is treated as XP. In that case the HTML is read from the
            // .mui resource file, which is loaded as a library.
            bool isXp = Environment.OSVersion.Version.Major < 6;
            IntPtr hModule;
            if (isXp)
            {
                // XPはieframe.dllを直接読んで、プリントテンプレートをRCDATAリソースから取得
                hModule = Win32.LoadLibrary(@"C:\Windows\System32\ieframe.dll.mui");
            }
            else
            {
                // つーか、ieframeはロード済みだけどな・・。
                hModule = Win32.GetModuleHandle(@"C:\Windows\System32\ieframe.dll");
            }
            IntPtr hResource = Win32.FindResource(hModule, "PREVIEW.DLG", 23);	// = MAKEINTRESOURCE(RT_HTML)
            uint size = Win32.SizeofResource(hModule, hResource);
            IntPtr rsrc = Win32.LoadResource(hModule, hResource);
            byte[] dest = new byte[size];
            Marshal.Copy(rsrc, dest, 0, (int)size);
            // Only the XP branch loaded a library, so only that branch frees it. A handle from
            // GetModuleHandle carries no reference that needs releasing. The bytes have already
            // been copied into dest by this point.
            if (isXp)
            {
                Win32.FreeLibrary(hModule);
            }

            // 文字列にして一部置換（IE7対応）、保存しておく
            string html = Encoding.UTF8.GetString(dest);
            // The deferred preview.js tag is replaced by an inline script. When the screen is
            // larger than 1024 by 768, that script widens the dialog to at least that size and
            // recenters it. The match needs the exact CRLF text; if the resource differs, nothing
            // is replaced.
            html = html.Replace("<script defer src=\"preview.js\">\r\n</script>", @"<script>var b=false;if(1024<screen.availWidth&&parseInt(window.external.dialogWidth)<1024){b=true;window.external.dialogWidth='1024px';}if(768<screen.availHeight&&parseInt(window.external.dialogHeight)<768){b=true;window.external.dialogHeight='768px';}if(b){window.external.dialogTop=(screen.availHeight-806)/2+'px';window.external.dialogLeft=(screen.availWidth-1040)/2+'px';}</script>");
            // The template is loaded from a file on disk, so relative src and url( references get
            // a prefix that resolves them inside ieframe.dll.
            html = html.Replace(@"src=""", @"src=""res://ieframe.dll/");
            html = html.Replace(@"url(", @"url(res://ieframe.dll/");

            // => Jsフレームと合成時、プレビュー用のウインドウを操作を出来るように実装する(threadは不可なため)
            const string UPDATE_jS = @"<script src=""res://ieframe.dll/preview.js""></script>";
            // JS_CORE contains literal braces, so it is concatenated into the HTML and never
            // passed through string.Format.
            const string JS_CORE = "<script>function enableButton(img){var imgname=img.id;if(img==begin||img==end||img==prev||img==next){imgname=img.value;}img.disabled=false;if(g_imgUnderMouse==img){if(g_imgDown==img){img.src='res://ieframe.dll/'+imgname+'_down.png';}else{img.src='res://ieframe.dll/'+imgname+'_hover.png';}}else{img.src='res://ieframe.dll/'+imgname+'.png';}}function disableButton(img){var imgname=img.id;if(img==begin||img==end||img==prev||img==next){imgname=img.value;}img.disabled=true;img.src='res://ieframe.dll/'+imgname+'_disabled.png';}function buttonOver(){var imgSrc=event.srcElement;if(imgSrc.disabled)return;g_imgUnderMouse=imgSrc;if(imgSrc==begin||imgSrc==prev||imgSrc==next||imgSrc==end){updateNavButtons();}else{if(g_imgDown==imgSrc){imgSrc.src='res://ieframe.dll/'+imgSrc.id+'_down.png';}else{imgSrc.src='res://ieframe.dll/'+imgSrc.id+'_hover.png';}}}function buttonOut(){var imgSrc=event.srcElement;if(imgSrc.disabled)return;g_imgUnderMouse=null;if(imgSrc==begin||imgSrc==prev||imgSrc==next||imgSrc==end){updateNavButtons();}else{imgSrc.src='res://ieframe.dll/'+imgSrc.id+'.png';}}function buttonDown(){if(event.button!=1)return;var imgSrc=event.srcElement;if(imgSrc.disabled)return;var imgname=imgSrc.id;if(imgSrc==begin||imgSrc==end||imgSrc==next||imgSrc==prev){imgname=imgSrc.value;}imgSrc.src='res://ieframe.dll/'+imgname+'_down.png';g_imgDown=imgSrc;g_imgDown.setCapture();}function buttonUp(){if(event.button!=1)return;var imgSrc=event.srcElement;if(imgSrc.disabled)return;if(g_imgDown!=null){var imgname=g_imgDown.id;if(g_imgDown==begin||g_imgDown==end||g_imgDown==next||g_imgDown==prev){imgname=g_imgDown.value;}if(g_imgUnderMouse==g_imgDown){g_imgDown.src='res://ieframe.dll/'+imgname+'_hover.png';}else{g_imgDown.src='res://ieframe.dll/'+imgname+'.png';}g_imgDown.releaseCapture();g_imgDown=null;}}window.setTimeout(function(){HandleLandscape();},100);</script>\r\n</body>";
            // Every </body> is replaced. JS_CORE ends with its own </body>, and the margin step
            // below targets that one, so preview.js and the button handlers end up just before the
            // closing tag.
            html = html.Replace(@"</body>", UPDATE_jS + JS_CORE);

            // マージン値を入れる
            if (SkdBuilder.PrintPreviewSettings.UseMargin)
            {
                // This script is inserted after JS_CORE and sets the Printer margins from the
                // preview settings. The values appear exactly as string.Format renders them.
                const string MARGIN = "<script>Printer.marginLeft={0};Printer.marginRight={1};Printer.marginTop={2};Printer.marginBottom={3};</script>\r\n</body>";
                html = html.Replace(@"</body>", string.Format(MARGIN,
                    SkdBuilder.PrintPreviewSettings.MarginLeft, SkdBuilder.PrintPreviewSettings.MarginRight,
                    SkdBuilder.PrintPreviewSettings.MarginTop, SkdBuilder.PrintPreviewSettings.MarginBottom));
            }

            // Passing false overwrites any earlier template. StreamWriter's default UTF-8 matches
            // the encoding used to decode the resource bytes above.
            using (var writer = new StreamWriter(PRINT_TEMPLATE, false))
            {
                writer.Write(html);
            }
        }

        /// <summary>
        /// Each call overwrites the copied title image and regenerates styles.css. The static
        /// constructor calls this method, and it can also be called again.
        /// </summary>
        public static void InitializeDirectory()
        {
            // ディレクトリがなければ作る
            string directory = Path.GetDirectoryName(Path.Combine(PERSONAL_DIR, SAVE_DIR));
            // Example: '<Personal>\selrodor\peldevex\' yields '<Personal>\selrodor\peldevex'.
            // CreateDirectory also creates a missing selrodor parent.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // タイトル画像ファイルをコピーする
            string output = Path.Combine(directory, IMG_TITLE);
            // TEMPLATE_DIR is a relative path, so the source is looked up under the current
            // working directory. A missing image is skipped, and an existing copy is overwritten.
            if (File.Exists(TEMPLATE_DIR + IMG_TITLE))
            {
                File.Copy(TEMPLATE_DIR + IMG_TITLE, output, true);
            }

            // CSSファイルを作る
            var p = new Dictionary<string, string>();
            // The keys include the %% markers because SimpleTemplate compares whole split tokens,
            // markers and all.
            p["%%DAY_CEL_HEIGHT%%"] = SkdBuilder.PrintSettings.DayCellHeight;
            p["%%SCD_FONT_SIZE%%"] = SkdBuilder.PrintSettings.ScheduleFontSize;
            p["%%MEMO_FONT_SIZE%%"] = SkdBuilder.PrintSettings.FreeMemoFontSize;
            p["%%SCD_DIVIDE_LINE%%"] = SkdBuilder.PrintSettings.ScheduleDivideLine.ToString();
            // The output path repeats SAVE_DIR as a literal, so a change to one has to be made to
            // the other as well.
            MakeFilledFile(TEMPLATE_DIR + CSS_IN, Path.Combine(PERSONAL_DIR, @"selrodor\peldevex\" + CSS_OUT), p);
        }

        public static void CleanDirectory()
        {
            // The search includes subfolders and matches every .html file, so PRINT_TEMPLATE is
            // deleted too. GetFiles throws if the folder is missing; the static constructor
            // creates it.
            foreach (var file in Directory.GetFiles(Path.Combine(PERSONAL_DIR, SAVE_DIR), "*.html", SearchOption.AllDirectories))
            {
                File.Delete(file);
            }
        }

        public static string ReadFile(string input)
        {
            // ReadFile and WriteFile both use Shift_JIS, so a filled template is written in the
            // same encoding it was read in.
            var encoding = Encoding.GetEncoding("Shift_JIS");
            string template = "";
            using (var reader = new StreamReader(input, encoding))
            {
                template = reader.ReadToEnd();
            }
            return template;
        }

        public static void WriteFile(string output, string template)
        {
            var encoding = Encoding.GetEncoding("Shift_JIS");
            using (var writer = new StreamWriter(output, false, encoding))
            {
                writer.Write(template);
            }
        }

        /// <summary>
        /// Reads input, fills in the placeholders, writes the result to output and returns the
        /// filled text. Placeholders with no entry in parameters are left unchanged.
        /// </summary>
        public static string MakeFilledFile(string input, string output, Dictionary<string, string> parameters)
        {
            string template = ReadFile(input);
            template = SimpleTemplate(template, parameters);
            WriteFile(output, template);
            return template;
        }

        public static string SimpleTemplate(string template, Dictionary<string, string> replacements)
        {
            // Because the pattern has a capture group, Regex.Split keeps each matched placeholder
            // as a separate element. Example: 'a%%X%%b' splits into 'a', '%%X%%' and 'b', and only
            // '%%X%%' can match a key.
            var regex = new System.Text.RegularExpressions.Regex(@"(%%[^%]+%%)");
            var tokens = regex.Split(template);

            // Reserving 110 percent of the input length leaves room for replacements that are a
            // little longer than their placeholders.
            var builder = new StringBuilder((int)(template.Length * 1.1));
            foreach (string token in tokens)
            {
                builder.Append(replacements.ContainsKey(token) ? replacements[token] : token);
            }
            return builder.ToString();
        }
    }
}

/*
 * Stores the mail templates as one XML array of name/text pairs. GetIds reads the whole list, and
 * SaveIds overwrites the whole file with the given list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Peldevex
{
	/// <summary>
	/// スケジュールメールの定型文（名前と本文）
	/// </summary>
	/// <remarks>
	/// 定型文はマイドキュメントの selrodor\peldevex\mailteikei.xml に、登録順の一覧として保存します。
	/// </remarks>
	[Serializable()]
	public class MailTeikei
	{
		/// <summary>
		/// Static and assignable, computed once when the type is first used.
		/// </summary>
		public static string FileName = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.Personal), "selrodor", "peldevex", "mailteikei.xml");

		public string name { get; set; } = "";
		public string text { get; set; } = "";

		/// <summary>
		/// 登録済みの定型文を登録順に返します（未登録なら空）
		/// </summary>
		public static MailTeikei[] GetIds()
		{
			if (!File.Exists(FileName))
			{
				// A missing file means no templates. A malformed file makes Deserialize throw to
				// the caller.
				return new MailTeikei[0];
			}
			using (var reader = new StreamReader(FileName))
			{
				return (MailTeikei[])new XmlSerializer(typeof(MailTeikei[])).Deserialize(reader);
			}
		}

		/// <summary>
		/// 定型文の一覧を保存します（一覧全体を書き換え）
		/// </summary>
		public static void SaveIds(IEnumerable<MailTeikei> ids)
		{
			// Creates the folder first, because XmlWriter.Create does not create missing
			// directories.
			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			// 改行の CR を残すため、文字参照にして書く
			using (var writer = XmlWriter.Create(FileName, new XmlWriterSettings() { Indent = true, NewLineHandling = NewLineHandling.Entitize }))
			{
				// Copied to an array because the serializer is built for MailTeikei[].
				new XmlSerializer(typeof(MailTeikei[])).Serialize(writer, new List<MailTeikei>(ids).ToArray());
			}
		}

		/// <summary>
		/// The list box shows each item through ToString, so it displays the name.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}
}

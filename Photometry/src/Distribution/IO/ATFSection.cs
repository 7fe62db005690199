/*
 * Builds a tree of nested sections from a line-based text format by feeding one line at a time to
 * ReadATFSection. A section parses its own lines: "[Begin" opens a sub-section, "{Begin" opens an
 * array section, and key=value lines become SingleKVPs entries with values converted by TryParse.
 * While a child is open (insubsection or inarray), lines are forwarded to the last child until a
 * matching end marker closes it. A key with an empty value starts a list that collects the
 * following plain lines and is written to ArrayKVPs at the next key or when the section closes.
 * FindSection searches the finished tree by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Photometry.Distribution.IO
{
	public class ATFSection
	{

		#region Klassenvariablen und -properties
		#region definierten section format

		private int _startline;

		public int StartLine
		{
			get { return _startline; }
			set { _startline = value; }
		}

		private int _endline;

		public int EndLine
		{
			get { return _endline; }
			set { _endline = value; }
		}


		private Dictionary<string, object> _singleKVPs = new Dictionary<string, object>();

		public Dictionary<string, object> SingleKVPs
		{
			get { return _singleKVPs; }
			set { _singleKVPs = value; }
		}

		private Dictionary<string, object[]> _arrayKVPs = new Dictionary<string, object[]>();

		public Dictionary<string, object[]> ArrayKVPs
		{
			get { return _arrayKVPs; }
			set { _arrayKVPs = value; }
		}

		private List<ATFSection> _subSections = new List<ATFSection>();

		public List<ATFSection> SubSection
		{
			get { return _subSections; }
			set { _subSections = value; }
		}

		private List<ATFSection> _subArrays = new List<ATFSection>();

		public List<ATFSection> SubArrays
		{
			get { return _subArrays; }
			set { _subArrays = value; }
		}

		private char _sectionStartChar = '[';

		public char SectionStartChar
		{
			get { return _sectionStartChar; }
			set { _sectionStartChar = value; }
		}

		private char _sectionEndChar = ']';

		public char SectionEndChar
		{
			get { return _sectionEndChar; }
			set { _sectionEndChar = value; }
		}

		private static string _beginstring = "Begin";

		public static string BeginString
		{
			get { return _beginstring; }
			set { _beginstring = value; }
		}


		private static string _endstring = "End";

		public static string EndString
		{
			get { return _endstring; }
			set { _endstring = value; }
		}

		private string _commentstring = ";";

		public string CommentString
		{
			get { return _commentstring; }
			set { _commentstring = value; }
		}

		protected const string _strCommentRegex = @"^{0}(.*)";

		protected const string _strSectionRegexStart = @"^(\s*?)";

		/// <summary>
		/// Name text allowed between the delimiters; RecreateSectionRegex places it between the
		/// escaped start and end characters.
		/// </summary>
		protected const string _strSectionRegexMiddle = @"{1}\s*[\p{L}\p{P}\p{M}\p{S}_\""\'\{\}\#\+\;\*\%\(\)\=\?\&\$\,\:\/\.\-\w\d\s\\\~]+\s*";

		protected const string _strSectionRegexEnd = @"(\s*?)$";


		protected const string _strKeyRegex = @"^(\s*[_\.\d\w]*\s*)"; //keys contain only alphanumeric characters

		protected const string _strValueRegex = @"([\s\d\w\W\.]*)$"; //value is everything after a value separator

		protected const string _strSpecialRegexChars = @"[\^$.|?*+()";

		private Regex _commentregex;

		public Regex CommentRegex
		{
			get
			{
				// Built once on first access; each character of _strSpecialRegexChars found in
				// CommentString gets a backslash, and CommentString itself is overwritten with
				// that escaped form. With the default ";" nothing is replaced and the pattern is
				// "^;(.*)".
				if (_commentregex == null)
				{
					foreach (var item in _strSpecialRegexChars)
					{
						CommentString = CommentString.Replace($"{item}", $@"\{item}");
					}

					_commentregex = new Regex(string.Format(_strCommentRegex, CommentString));
				}
				return _commentregex;
			}
		}




		private char _keyValueAssignmentChar = '=';

		public char KeyValueAssigmentChar
		{
			get { return _keyValueAssignmentChar; }
			set { _keyValueAssignmentChar = value; }
		}

		#endregion



		#endregion

		#region Klassenmethoden
		#region Berechnung Format Methoden
		/// <summary>
		/// Matches the delimiter followed directly by BeginString anywhere in the line, so "[Begin
		/// Lamp 1]" starts a section for '['. BeginString is static and shared by all instances.
		/// </summary>
		public static bool IsATFSectionStart(string line, char sectionstart = '[')
		{
			if (line.Contains(sectionstart + BeginString))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes "key=value" in the invariant culture. An empty value would open a value list
		/// when read, so it is left out.
		/// </summary>
		public static void AppendKey(StringBuilder sb, string key, object value)
		{
			// A null value becomes an empty string here and is skipped like any empty text.
			string text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
			if (!string.IsNullOrEmpty(text))
			{
				sb.AppendLine(key + "=" + text);
			}
		}

		public static bool IsATFSectionEnd(string line, char sectionstart = '[')
		{
			if (line.Contains(sectionstart + EndString))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Parser state: insubsection and inarray send lines to the last child, and multivalue
		/// sends plain lines into multivalues.
		/// </summary>
		private bool insubsection = false;
		private bool inarray = false;
		private bool multivalue = false;

		public void ReadATFSection(string[] lines, int index)
		{

			var line = lines[index];
			if (line == "ohne Stromversorgung")
			{
				return;
			}

			if (string.IsNullOrWhiteSpace(line))
			{
				return;
			}

			// While a child is open, this section only routes lines to it and checks for the end
			// marker.
			if (insubsection | inarray)
			{

				if (insubsection)
				{
					// "[End" closes the last sub-section only if that child has no open
					// sub-section of its own. Example: with this→A→B all open, A is still in a
					// sub-section, so the line goes to A, which then closes B.
					if (IsATFSectionEnd(line, '[') && !SubSection.Last().insubsection)
					{
						// Sets EndLine on this section and every descendant, and flushes any open
						// value lists.
						CloseSubSessions(index);
						insubsection = false;
						return;
						//beende unterSection und setze ReadATFSection das was nach dem Beenden einer section kommt

					}
					else
					{
						SubSection.Last().ReadATFSection(lines, index);
						return;
					}
				}
				else if (inarray)
				{
					// Uses the last array child when that child has its own array open. The end
					// test then uses the start character of that section's last array, so a "{End"
					// line closes a '{' array.
					var last = this;

					if (SubArrays != null && SubArrays.Count > 0)
					{
						if(SubArrays.Last().inarray)
						{
							last = SubArrays.Last();
						}
					}

					if (IsATFSectionEnd(line, last.SubArrays.Last().SectionStartChar))
					{
						CloseSubSessions(index);
						last.inarray = false;
						return;
						//beende unterSection und setze ReadATFSection das was nach dem Beenden einer section kommt
					}
					else
					{
						SubArrays.Last().ReadATFSection(lines, index);
						return;
					}
				}
			}
			else if (IsATFSectionStart(line, '['))
			{
				// The Begin line only names the child through its constructor; the child gets the
				// lines that follow.
				insubsection = true;
				var newsection = new ATFSection(this, line);
				newsection.StartLine = index;
				SubSection.Add(newsection);
				return;
			}
			else if (IsATFSectionStart(line, '{'))
			{
				inarray = true;
				var newsection = new ATFSection(this, line, '{', '}');
				newsection.StartLine = index;
				SubArrays.Add(newsection);
				return;
			}
			else if (IsKeyValuePair(line))
			{
				// A new key ends any open list first, so collected lines stay under the previous
				// key.
				if(multivalue)
				{
					WriteMultiArray();
				}
				ReadKeyValuePair(line);
				return;
			}
			else if(multivalue)
			{
				AddMultiLine(line);
				return;
			}
			else if (line == "[EndOfFile]")
			{
				return;
			}
			else 
			{
				// Fallback for a line with no '=' and no open list: it is appended to the most
				// recent single value and re-read. Example: "Name=Lamp" then "Extra" gives Name =
				// "Lamp\r\nExtra". Throws if no single value has been read yet.
				var last = SingleKVPs.Last();

				SingleKVPs.Remove(last.Key);

				string newline = $"{last.Key}{KeyValueAssigmentChar.ToString()}{last.Value}{"\r\n"}{line}";
				ReadKeyValuePair(newline);

				return;
			}
		}

		private void AddMultiLine(string line)
		{
			var value = TryParse(line);
			multivalues.Add(value);
		}

		/// <summary>
		/// Flushes any open list before recursing, so values collected up to the end marker are
		/// kept.
		/// </summary>
		private void CloseSubSessions(int index)
		{
			EndLine = index;




			if (multivalue)
			{
				WriteMultiArray();
			}

			foreach (var item in SubSection)
			{
				item.CloseSubSessions(index);
			}

			foreach (var item in SubArrays)
			{
				item.CloseSubSessions(index);
			}
		}

		private string mulitkey = "";
		private List<object> multivalues = new List<object>();

		/// <summary>
		/// Dictionary.Add throws if the key already exists. multivalues is left null until the next
		/// StartMultiArray. AddMultiLine runs only while multivalue is true, and only
		/// StartMultiArray sets it.
		/// </summary>
		public void WriteMultiArray()
		{
			multivalue = false;
			ArrayKVPs.Add(mulitkey, multivalues.ToArray());
			multivalues = null;
		}


		public void StartMultiArray(string key)
		{
			multivalue = true;
			mulitkey = key;
			multivalues = new List<object>();
		}

		/// <summary>
		/// "Key=" with nothing after it opens a list under Key. Any other value is parsed and
		/// added, and a repeated key throws.
		/// </summary>
		private void ReadKeyValuePair(string line)
		{
			var key = ExtractKey(line);
			var value = ExtractValue(line);

			if (string.IsNullOrEmpty(value))
			{
				StartMultiArray(key);
			}
			else
			{
				var empv = TryParse(value);
				SingleKVPs.Add(key, empv);
			}
		}

		/// <summary>
		/// Tries decimal (invariant, as written), then int, then DateTime after stripping a unit;
		/// on failure the text is returned as given. Because decimal is tried first, "12" comes
		/// back as decimal 12, not int.
		/// </summary>
		private object TryParse(string value)
		{
			object oret = value;

			try
			{
				// Unit stripping runs first. Example: "230 V" becomes "230 ", which
				// NumberStyles.Number accepts with its trailing space, giving 230m.
				value = ContainsUnit(value);
				decimal decim;
				if (decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decim))
				{
					return decim;
				}
				else
				{
					int i = 0;
					if (int.TryParse(value, out i))
					{
						return i;
					}
					else
					{
						DateTime d;
						if (DateTime.TryParse(value, out d))
						{
							return d;
						}
					}
				}
			}
			catch (Exception ex)
			{
				var m = ex.Message;
				oret = value;
			}

			return oret;
		}

		/// <summary>
		/// Checked in order, and the first suffix preceded by a space wins, so " mm" is tried
		/// before " m".
		/// </summary>
		public string[] units = new string[] { "cd/klm", "lm", "°", "%", "s", "h", "Hz", "A", "V", "W", "mm", "m", "%C" };

		private string ContainsUnit(string value)
		{
			foreach (var unit in units)
			{
				if(value.EndsWith(" " + unit))
				{
					// Replace removes every occurrence of the unit text, not only the suffix.
					// Example: "12.5 W" becomes "12.5 ".
					return value.Replace(unit, "");
				}
			}

			return value;
		}

		private bool IsKeyValuePair(string line)
		{
			if (string.IsNullOrEmpty(line))
			{
				return false;
			}
			else
			{
				return line.Contains(KeyValueAssigmentChar.ToString());
			}
		}

		/// <summary>
		/// Text before the first assignment character, trimmed; "" when there is none.
		/// </summary>
		public string ExtractKey(string s)
		{
			var index = s.IndexOf(KeyValueAssigmentChar,0);
			if(index<0)
			{
				return "";
			}

			string value = s.Substring(0, index).Trim();
			return value;
		}

		public string ExtractValue(string s)
		{
			var index = s.IndexOf(KeyValueAssigmentChar, 0);
			// Splits at the first assignment character, so later '=' stay in the value. If none is
			// found, index is -1 and the whole trimmed line is returned.
			string value = s.Substring(index+1, s.Length-index-1).Trim();
			return value;
		}

		#endregion
		#region Operation Format Methoden

		#region Name/Number Handling
		string _name;
		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}

		Regex _sectionregex;
		public Regex SectionRegex
		{
			get
			{
				if (_sectionregex == null)
				{
					_sectionregex = RecreateSectionRegex(SectionStartChar);
				}
				return _sectionregex;
			}
			set
			{
				_sectionregex = value;
			}
		}

		/// <summary>
		/// The argument is only checked against control, whitespace, comment and assignment
		/// characters. The pattern itself is built from SectionStartChar and SectionEndChar, each
		/// escaped when it appears in _strSpecialRegexChars.
		/// </summary>
		private Regex RecreateSectionRegex(char value)
		{

			if (Char.IsControl(value) || Char.IsWhiteSpace(value) || CommentString.Contains(value.ToString()) || value == KeyValueAssigmentChar)
			{
				throw new Exception(string.Format("Invalid character for section delimiter: '{0}", value));
			}

			string sectionregex = _strSectionRegexStart;

			if (_strSpecialRegexChars.Contains(SectionStartChar.ToString()))
			{
				sectionregex = sectionregex + @"\" + SectionStartChar.ToString();
			}
			else
			{
				sectionregex = sectionregex + SectionStartChar.ToString();
			}

			sectionregex = sectionregex + _strSectionRegexMiddle;

			if (_strSpecialRegexChars.Contains(SectionEndChar.ToString()))
			{
				sectionregex = sectionregex + @"\" + SectionEndChar.ToString();
			}
			else
			{
				sectionregex = sectionregex + SectionEndChar.ToString();
			}

			sectionregex = sectionregex + _strSectionRegexEnd;

			return new Regex(sectionregex);
		}

		private string AnalyseName(string line)
		{
			// Example: "[Begin Lamp 2]" is matched, its delimiters are cut off to give "Begin Lamp
			// 2", then BeginString is removed to give "Lamp 2". Exactly two words with an integer
			// second word set Number = 2; Name keeps "Lamp 2". If the regex does not match, the
			// empty result makes Substring throw.
			string name = SectionRegex.Match(line).Value.Trim();
			name = name.Substring(1, name.Length - 2).Trim();
			name = name.Replace(BeginString, "").Trim();

			string[] split = name.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
			if (split.Length > 1)
			{
				if (split.Length == 2)
				{
					int num = -1;
					if (int.TryParse(split[1], out num))
					{
						Number = num;
					}
				}
			}

			return name;
		}

		/// <summary>
		/// -1 means the name carried no trailing number.
		/// </summary>
		private int _number = -1;

		public int Number
		{
			get { return _number; }
			set { _number = value; }
		}
		#endregion

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Only direct children are returned, sub-sections before arrays.
		/// </summary>
		public static List<ATFSection> GetAllSections(ATFSection section)
		{
			var ret = new List<ATFSection>();
			ret.AddRange(section.SubSection);
			ret.AddRange(section.SubArrays);

			return ret;
		}

		/// <summary>
		/// Direct children with the exact name come first, then matches from each child's own
		/// search in order. This section itself is never included, and exceptions are caught, so
		/// the list gathered so far is returned.
		/// </summary>
		public List<ATFSection> FindSection(string sectionname)
		{
			var ret = new List<ATFSection>();
			try
			{
				var all = GetAllSections(this);
				if (all != null)
				{
					if(all.Count > 0)
					{
						var searched = GetAllSections(this).Cast<ATFSection>().Where(section => section.Name == sectionname);
						if (searched != null)
						{
							if (searched.Count() > 0)
							{
								var s = searched.ToArray();
								ret.AddRange(s);
							}
						}

						foreach (var item in all)
						{
							var sub = item.FindSection(sectionname);
							if (sub != null)
							{
								if (sub.Count > 0)
								{
									ret.AddRange(sub);
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				var m = e.Message;
			}
			return ret; 
		}

		private ATFSection _parent;

		public ATFSection Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

	


		public ATFSection() //parameterloser konstruktor muss zu Verwendung mit SerializationTools mit dabei sein.
		{
		
		}
		public ATFSection(ATFSection parent, string line) : this()
		{
			Parent = parent;
			Name = AnalyseName(line);
			// A name containing "TestComment" opens a list at once, so the section's plain lines
			// are collected under its own name.
			if (Name.Contains("TestComment"))
			{
				StartMultiArray(Name);
			}
		}

		public ATFSection(ATFSection parent, string line, char start, char end)
		{
			Parent = parent;
			// The delimiters must be set before AnalyseName, because SectionRegex is built from
			// them on first access.
			SectionStartChar = start;
			SectionEndChar = end;
			Name = AnalyseName(line);
			if (Name.Contains("InCd")|Name.Contains("TestComment"))
			{
				StartMultiArray(Name);
			}
		}

		#endregion

		#endregion

	}
}

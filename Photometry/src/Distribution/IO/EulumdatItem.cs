using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Photometry.Distribution.IO
{
	public class EulumdatItem : IComparable<EulumdatItem>, IComparer<EulumdatItem>
	{
		/// <summary>
		/// Ein EULUMDAT Item beschreibt die Zeilennummer und den Inhalt einer Zeile in einem EULUMDAT
		/// </summary>
		#region Variablen und Propertys
		private string _item ="";

		/// <summary>
		/// Die Itemnummer/Zeilennummer ist ein String, der eine Zeilenzahl[a-z].[a-z] enthalten kann
		/// </summary>
		public string Item
		{
			get { return _item; }
			set {
				_item = value;
				// The text is parsed into numbers only while ItemNumber is still -1, so a later
				// Item assignment keeps the first numbers.
				if (ItemNumber < 0)
				{
					int num = -1;
					//Item kann auch  "5a" und "5b" sein
					if (Regex.IsMatch(_item, "[a-z]"))
					{
						var firstchar = Regex.Match(_item, "[a-z]");
						// With a letter, e.g. "5b", the letter is removed and the rest parsed:
						// ItemNumber 5, ItemSubnumber 2.
						if (int.TryParse(_item.Remove(firstchar.Index, firstchar.Length), out num))
						{
							ItemSubnumber = AlphabetNumber(firstchar.Value,1);
							ItemNumber = num;
						}
					}
					else if (int.TryParse(_item, out num))
					{
						ItemNumber = num;
					}
				}
			}
		}

		/// <summary>
		/// Gibt einen vergleichbare String des Items zurück Bsp: 26 => 00026_0 
		/// </summary>
		public string ItemString
		{
			// The text is padded to seven characters so ordinal string comparison follows line
			// order, e.g. 5 and 2 give "00005_2". Five-digit numbers or larger no longer sort
			// correctly.
			get
			{
				var itemstring = ItemNumber + "_" +ItemSubnumber;
				while (itemstring.Length < 7)
				{
					itemstring = "0" + itemstring;
				}
				return itemstring;
			}
		}

		public override string ToString()
		{
			return ItemString;
		}

		/// <summary>
		/// Gibt die Zahl eines Buchstabens im Alphabet zurück 
		/// </summary>
		/// <param name="letter"></param>
		/// <param name="startnumber"></param>
		/// <returns></returns>
		private int AlphabetNumber(string letter, int startnumber = 1)
		{
			// The letter is upper-cased and its position counted from startnumber: 'a' and 'A'
			// give 1 and 'c' gives 3 when startnumber is 1.
			var ret = Char.ToUpper(letter[0]) - 65 + startnumber;
			return ret;
		}

		private int _itemnumber = -1;

		/// <summary>
		/// Nummer der Zeile in der EULUMDAT Datei
		/// </summary>
		public int ItemNumber
		{
			get { return _itemnumber; }
			// When no Item text is set yet, the number is written back as Item; the Item setter
			// then skips parsing because ItemNumber is already set.
			set { 
				_itemnumber = value;
				if(string.IsNullOrEmpty(Item ))
				{
					Item = _itemnumber.ToString();
				}
			}
		}

		private int _itemsubnumber;

		public int ItemSubnumber
		{
			get { return _itemsubnumber; }
			set { _itemsubnumber = value; }
		}


		private string _designation;

		/// <summary>
		/// Gibt die Bezeichnung eines Eintrags in einer EULUMDAT Datei an
		/// 
		/// </summary>
		public string Designation
		{
			get { return _designation; }
			set { _designation = value; }
		}

		private int _maxcharacters;

		
		public int MaxCharacters
		{
			get { return _maxcharacters; }
			set { _maxcharacters = value; }
		}

		private int _line;

		public int Line
		{
			get { return _line; }
			set { _line = value; }
		}

		#endregion

		/// <summary>
		/// Instanziert ein EULUMDAT Item
		/// </summary>
		public EulumdatItem() { }

		/// <summary>
		/// Instanziert ein EULUMDAT item mit item nummer/zeilennummer und bezeichnung
		/// </summary>
		/// <param name="item"></param>
		/// <param name="designation"></param>
		public EulumdatItem(string item, string designation) : this()
		{
			Item = item;
			Designation = designation;
		}

		/// <summary>
		/// Instanziert ein EULUMDAT item mit item nummer/zeilennummer und bezeichnung
		/// </summary>
		/// <param name="itemnumber"></param>
		/// <param name="designation"></param>
		public EulumdatItem(int itemnumber, string designation) : this()
		{
			ItemNumber = itemnumber;
			Designation = designation;
		}

		/// <summary>
		/// Instanziert ein EULUMDAT item mit item nummer/zeilennummer, max Wert der Eingabe und bezeichnung
		/// </summary>
		/// <param name="item"></param>
		/// <param name="designation"></param>
		/// <param name="maxcharacters"></param>
		public EulumdatItem(string item, string designation, int maxcharacters) : this(item, designation)
		{
			MaxCharacters = maxcharacters;
		}

		/// <summary>
		/// Instanziert ein EULUMDAT item mit item nummer/zeilennummer, max Wert der Eingabe und bezeichnung
		/// </summary>
		/// <param name="itemnumber"></param>
		/// <param name="designation"></param>
		/// <param name="maxcharacters"></param>
		public EulumdatItem(int itemnumber, string designation, int maxcharacters) : this(itemnumber, designation)
		{
			MaxCharacters = maxcharacters;
		}

		public int CompareTo(EulumdatItem other)
		{
			return Compare(this, other);
		}

		/// <summary>
		/// Orders by ItemString, so two items with the same line and letter compare as equal.
		/// </summary>
		public int Compare(EulumdatItem x, EulumdatItem y)
		{
			return x.ItemString.CompareTo(y.ItemString);
		}
	}

	/// <summary>
	/// Attribut zum Hinzufügen eines EULUMDAT Items zu einer Eigenschaft/Property
	/// </summary>
	public class EulumdatItemAttribute : Attribute
	{
		#region variablen und properties
		/// <summary>
		/// Das EULUMDAT Item
		/// </summary>
		private EulumdatItem _item;
		public EulumdatItem Item
		{
			get { return _item; }
			set { _item = value; }
		}
		#endregion

		/// <summary>
		/// Instanziert das Attribut mit var Zeilennummer(item) und Bezeichnung(designation)
		/// </summary>
		/// <param name="item"></param>
		/// <param name="designation"></param>
		public EulumdatItemAttribute(string item, string designation)
		{
			Item = new EulumdatItem(item, designation);
		}

		/// <summary>
		/// Instanziert das Attribut mit var Zeilennummer(item) und Bezeichnung(designation)
		/// </summary>
		/// <param name="itemnumber"></param>
		/// <param name="designation"></param>
		public EulumdatItemAttribute(int itemnumber, string designation)
		{
			Item = new EulumdatItem(itemnumber, designation);
		}

		/// <summary>
		/// Instanziert das Attribut mit var Zeilennummer(item) und Bezeichnung(designation)
		/// </summary>
		/// <param name="item"></param>
		/// <param name="designation"></param>
		/// <param name="maxcharacters"></param>
		public EulumdatItemAttribute(string item, string designation, int maxcharacters)
		{
			Item = new EulumdatItem(item, designation, maxcharacters);
		}

		/// <summary>
		/// Instanziert das Attribut mit var Zeilennummer(item) und Bezeichnung(designation)
		/// </summary>
		/// <param name="itemnumber"></param>
		/// <param name="designation"></param>
		/// <param name="maxcharacters"></param>
		public EulumdatItemAttribute(int itemnumber, string designation, int maxcharacters)
		{
			Item = new EulumdatItem(itemnumber, designation, maxcharacters);
		}
	}
}

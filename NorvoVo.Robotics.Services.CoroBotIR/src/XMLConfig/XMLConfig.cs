using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;

namespace XMLConfig
{
	// XMLConfig helper class:
	//  All services and that need to read config settings from a run-time XML file
	//  should include this file and use the XMLConfig class to read config settings
	public static class XMLConfig
	{
		/// <summary>
		/// Set together by SetConfigFile. xNav stays null until a file loads, so every Get* call
		/// returns false and callers keep their defaults.
		/// </summary>
		private static XPathDocument xPathDoc = null;
		private static XPathNavigator xNav = null;

		private const string XMLROOT = "XMLConfig";
		/// <summary>
		/// Stored without a trailing slash so lookups can join it as root/base/name.
		/// </summary>
		private static string searchBase = null;

		/// <summary>
		/// Loads the config settings file from disk
		/// </summary>
		/// <param name="filename">The filename of the XML config file, must be an absolute path</param>
		/// <param name="xmlsearch">The path below the root element under which settings are looked up</param>
		/// <returns>True if the config file exists and was loaded</returns>
		public static bool SetConfigFile(string filename, string xmlsearch)
		{
			try
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs are refused and no external resolver is used, so loading the file never
				// pulls in outside documents.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create(filename, settings))
				{
					xPathDoc = new XPathDocument(reader);
				}
				xNav = xPathDoc.CreateNavigator();
			}
			catch (Exception e)
			{
				// A load failure is recorded rather than thrown, so a missing file only leaves the
				// defaults in place.
				FlagError("Failed loading XML Configuration file: " + filename + " (" + e.Message + ")");
				xPathDoc = null;
				xNav = null;
				return false;
			}

			// This runs outside the try block, so a null xmlsearch throws to the caller even after
			// the file has loaded.
			searchBase = xmlsearch.TrimEnd('/');
			
			return true;
		}

		public static bool GetAsString(string name, ref string val)
		{
			if(xNav == null)
				return false;
			try
			{
				// The leading "//" matches the root element at any depth. If several nodes match,
				// only the first in document order is used.
				XPathNavigator selectNav = xNav.SelectSingleNode("//" + XMLROOT + "/" + searchBase + "/" + name);
				if(selectNav != null)
				{
					val = selectNav.Value;
					return true;
				}
			}
			catch(Exception e)
			{
				FlagError("Query for \"" + "//" + XMLROOT + "/" + searchBase + "/" + name + "\" failed (" + e.Message + ")");
				return false;
			}
			// If there's no setting in the runtime file, no need to flag an error.
			// This can occur in normal operation if the value previously needed to
			// be set, but was moved into the hardcoded global defaults
			return false;
		}

		/// <summary>
		/// val is written only on success, so a caller can pre-load it with a default and ignore a
		/// false return.
		/// </summary>
		public static bool GetAsInt(string name, ref int val)
		{
			string val_string = null;
			if(GetAsString(name, ref val_string))
			{
				try
				{
					// Blank or non-numeric text fails here. The error is flagged and val keeps its
					// previous value.
					val = Convert.ToInt32(val_string);
					return true;
				}
				catch(Exception e)
				{
					FlagError(name + ": Could not convert \"" + val_string + "\" to int (" + e.Message + ")");
					return false;
				}
			}
			else
				return false;
		}

		public static bool GetAsDouble(string name, ref double val)
		{
			string val_string = null;
			if(GetAsString(name, ref val_string))
			{
				try
				{
					// Parsing uses the invariant culture: the file writes decimals with a point.
					val = Convert.ToDouble(val_string, System.Globalization.CultureInfo.InvariantCulture);
					return true;
				}
				catch(Exception e)
				{
					FlagError(name + ": Could not convert \"" + val_string + "\" to double (" + e.Message + ")");
					return false;
				}
			}
			else
				return false;
		}

		/// <summary>
		/// Keep track of config file errors throughout the start-up process
		/// </summary>
		private const int DEFAULT_ERR_SIZE = 10;
		/// <summary>
		/// Errors are gathered here because they occur in the static constructor, before the
		/// service can log. Start reports them later.
		/// </summary>
		private static ArrayList errList = new ArrayList(DEFAULT_ERR_SIZE);
		public static void FlagError(string err)
		{
			errList.Add(err);
		}
		public static string[] GetErrors()
		{
			return (string[])errList.ToArray(typeof(string));
		}
	}
}

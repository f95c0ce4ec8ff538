using System;
using System.Collections;
using System.Xml.XPath;


namespace XMLConfig
{
	/// <summary>
	/// XMLConfig library
	/// </summary>
	public static class XMLConfig
	{
		private const string XMLROOT = "XMLConfig";
		private const int DEFAULT_ERR_SIZE = 10;

		private static XPathDocument xPathDoc = null;
		private static XPathNavigator xNav = null;
		private static string searchBase = null;

		/// <summary>
		/// Errors accumulate for the whole process and are never cleared.
		/// </summary>
		private static ArrayList errList = new ArrayList(DEFAULT_ERR_SIZE);

		public static bool SetConfigFile(string filename, string xmlsearch)
		{
			// Load the config file
			try
			{
				xPathDoc = new XPathDocument(filename);
				xNav = xPathDoc.CreateNavigator();
			} 
			catch(Exception e)
			{
				FlagError("Failed loading XML Configuration file: " + filename + " (" + e.Message + ")");
				// Both are cleared, so every later Get call returns false without querying.
				xPathDoc = null; xNav = null;
				return false;
			}

			// Trailing slashes are removed because GetAsString adds its own separator. For
			// example, "A/B/" becomes "A/B", giving //XMLConfig/A/B/name.
			searchBase = xmlsearch.TrimEnd(new char[] {'/'});
			return true;
		}


		/// <summary>
		/// Get the specified configuration parameter as a string from the
		/// configured search base.
		/// </summary>
		/// <param name="name">Configuration parameter name</param>
		/// <param name="val">Return reference, left unchanged if not found</param>
		/// <returns>True if found, false if not found or on error</returns>
		public static bool GetAsString(string name, ref string val)
		{
			// If XML Navigator doesn't exist, nothing can be found
			if(xNav != null)
			{
				// Search for the named parameter
				try
				{
					// The leading // matches an XMLConfig element at any depth. Only the first
					// match is used.
					XPathNavigator node = xNav.SelectSingleNode("//" + XMLROOT + "/" + searchBase + "/" + name);
					if(node != null)
					{
						// Store parameter value and return
						val = node.Value;
						return true;
					}
				}
				catch(Exception e)
				{
					// A malformed name makes the XPath query throw. That is recorded as an error
					// and reported as not found.
					FlagError("Query for \"//" + XMLROOT + "/" + searchBase + "/" + name + "\" failed (" + e.Message + ")");
					return false;
				}
			}
			// Named parameter not found
			return false;
		}


        /// <summary>
        /// Get specified configuration parameter as a signed integer
        /// </summary>
        /// <param name="name">Configuration parameter name</param>
        /// <param name="val">Return reference, left unchanged if not found</param>
        /// <returns>
        /// True if found and parsed as int, 
        /// false if not found or failed to parse as int.
        /// </returns>
		public static bool GetAsInt(string name, ref int val)
		{
			string sval = null;
			if(GetAsString(name, ref sval))
			{
				try
				{
					// Convert.ToInt32 parses using the current culture and throws on empty,
					// non-numeric or out-of-range text. val is left unchanged in that case.
					val = Convert.ToInt32(sval);
				} 
				catch(Exception e)
				{
					FlagError(name + ": Could not convert \"" + sval + "\" to int (" + e.Message + ")");
					return false;
				}
				return true;
			} else
				return false;
		}


		/// <summary>
        /// Get specified configuration parameter as double
        /// </summary>
        /// <param name="name">Configuration parameter name</param>
        /// <param name="val">Return reference, left unchanged if not found</param>
        /// <returns>
        /// True if found and parsed as double, 
        /// false if not found or failed to parse as double
        /// </returns>
		public static bool GetAsDouble(string name, ref double val)
		{
			string sval = null;
			if(GetAsString(name, ref sval))
			{
				try
				{
					// Parsing uses the invariant culture: the file writes decimals with a point.
					val = Convert.ToDouble(sval, System.Globalization.CultureInfo.InvariantCulture);
				} 
				catch(Exception e)
				{
					FlagError(name + ": Could not convert \"" + sval + "\" to double (" + e.Message + ")");
					return false;
				}
				return true;
			} else
				return false;
		}
		
        /// <summary>
        /// Log an error
        /// </summary>
        /// <param name="err">Error to log</param>
		public static void FlagError(string err)
		{
			errList.Add(err);
		}
        /// <summary>
        /// Get any errors that may have been logged
        /// </summary>
        /// <returns>Array of strings describing each error</returns>
		public static string[] GetErrors()
		{
			// Returns a snapshot of the errors. Errors flagged later are not included.
			return (string[]) errList.ToArray(typeof(string));
		}
	}
}

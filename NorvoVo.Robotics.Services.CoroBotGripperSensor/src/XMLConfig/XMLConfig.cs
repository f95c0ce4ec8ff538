using System;
using System.Xml.XPath;
using System.Collections;


namespace XMLConfig
{
	/// <summary>
	/// Holds one loaded document and one search base for the whole process, so a second
	/// SetConfigFile call replaces what every later query reads.
	/// </summary>
	public static class XMLConfig
	{
		private const string XMLROOT = "XMLConfig";
		private const int DEFAULT_ERR_SIZE = 10;
		
		private static XPathDocument	xPathDoc	= null;
		private static XPathNavigator	xNav	= null;
		private static string			searchBase	= null;
		/// <summary>
		/// Errors pile up here and are never cleared, so GetErrors returns every message flagged
		/// since the class was first used.
		/// </summary>
		private static ArrayList		errList		= new ArrayList(DEFAULT_ERR_SIZE);
		
     /// <summary>
     /// Set the XML configuration file
     /// </summary>
     /// <param name="filename">The full path to the configuration file</param> 
     /// <param name="xmlsearch">The starting XPath to get the data from (without beginning or trailing slashes, \'/\')</param> 
     /// <returns>TRUE on success, FALSE on failure</returns>                       
		public static bool SetConfigFile(string filename, string xmlsearch)
		{
			try
			{
				xPathDoc = new XPathDocument(filename);
				xNav = xPathDoc.CreateNavigator();
			}
			
			catch (System.Exception err)
			{
				FlagError("Failed loading XML Configuration file: "+filename+" ("+err.Message+")");
				// Clearing both on failure makes every later Get call return false instead of
				// querying an earlier file.
				xPathDoc = null;
				xNav = null;
				
				return false;
			}
			
			// Only trailing slashes are stripped; "CoroBotConfig/Gripper/" becomes
			// "CoroBotConfig/Gripper", while a leading slash would still give a doubled separator
			// in the query.
			searchBase = xmlsearch.TrimEnd(new char[] {'/'});
			
			return true;
		}
		
     /// <summary>
     /// Get data from the XML configuration document
     /// </summary>
     /// <param name="name">The XPath query from searchBase</param> 
     /// <param name="val">The string containing the data on output</param>
     /// <returns>TRUE on success, FALSE on failure</returns>                                 
		public static bool GetAsString(string name, ref string val)
		{
			if (xNav != null)
			{
				try
				{
					// The query is built as //XMLConfig/base/name, so with base
					// "CoroBotConfig/Gripper" and name "AnalogInput" it reads
					// //XMLConfig/CoroBotConfig/Gripper/AnalogInput. Only the first match is used.
					XPathNavigator node = xNav.SelectSingleNode("//"+XMLROOT+"/"+searchBase+"/"+name);

					// A query with no match returns false without flagging an error, and val keeps
					// its previous value.
					if (node != null)
					{
						val = node.Value;
						return true;
					}
				}
				
				catch (System.Exception err)
				{
					FlagError("Query for \"//"+XMLROOT+"/"+searchBase+"/"+name+"\" failed ("+err.Message+")");
					return false;
				}
			}
			
			return false;
		}
				
     /// <summary>
     /// Get data from the XML configuration document
     /// </summary>
     /// <param name="name">The XPath query from searchBase</param> 
     /// <param name="val">The integer containing the data on output</param>
     /// <returns>TRUE on success, FALSE on failure</returns>                                 
		public static bool GetAsInt(string name, ref int val)
		{
			string sval = null;
			
			// On any failure val is left untouched, so callers can preload it with a default.
			if (GetAsString(name, ref sval))
			{
				try
				{
					val = Convert.ToInt32(sval);
					return true;
				}
				
				catch (System.Exception err)
				{
					FlagError(name+": Could not convert \""+sval+"\" to int ("+err.Message+")");
					return false;
				}
			}
			
			else
				return false;
		}
		
     /// <summary>
     /// Get data from the XML configuration document
     /// </summary>
     /// <param name="name">The XPath query from searchBase</param> 
     /// <param name="val">The double containing the data on output</param>
     /// <returns>TRUE on success, FALSE on failure</returns>                                 
		public static bool GetAsDouble(string name, ref double val)
		{
			string sval = null;
			
			if (GetAsString(name, ref sval))
			{
				try
				{
					val = Convert.ToDouble(sval, System.Globalization.CultureInfo.InvariantCulture);
					return true;
				}
				
				catch (System.Exception err)
				{
					FlagError(name+": Could not convert \""+sval+"\" to double ("+err.Message+")");
					return false;
				}
			}
			
			else
				return false;
		}
		
     /// <summary>
     /// Flag an error that occurred while working with the class and it's data
     /// </summary>                                
		public static void FlagError(string err)
		{
			// ArrayList is not synchronized; concurrent callers share this list with no lock.
			errList.Add(err);
		}
		
     /// <summary>
     /// Return an array of errors that were encountered while working with the class and it's data
     /// </summary>                                
		public static string[] GetErrors()
		{
			return (string[])errList.ToArray(typeof(System.String));
		}
		
	}
}

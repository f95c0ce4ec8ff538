using System;
using System.Xml.XPath;
using System.Collections;
using System.IO;

namespace XMLConfig
{
	/// <summary>
	/// Handles communication with XML Configuration files.  
	/// Contains functions for Get/Set operations with these files as well as various helper functions.
	/// </summary>
	public static class XMLConfig
	{
		/// <summary>
		/// All fields are static, so only one configuration file is open per process. A later call
		/// to SetConfigFile replaces the document for every caller.
		/// </summary>
		private static XPathDocument xPathDoc = null;	//Contains the xml doc that has been read in via the SetConfigFile() function
		private static XPathNavigator xNav = null;	//Navigates the XML data.  {Assigned in SetConfigFile()}
		private static string searchBase = null;

		private const string XMLROOT = "XMLConfig";		//Base xml node
		/// <summary>
		/// Static initializers run in textual order, but DEFAULT_ERR_SIZE is a const, so it is
		/// already 10 here. The list is never cleared, so errors build up for the life of the
		/// process.
		/// </summary>
		private static ArrayList errList = new ArrayList(DEFAULT_ERR_SIZE);	//Holds error strings
		private const int DEFAULT_ERR_SIZE = 10;

		/// <summary>
		/// Reads the config file into the XPathDocument var and creates
		/// the XPathNavigator used for searching the file for configuration
		/// data.  All errors that occur within are flagged via the error system.
		/// </summary>
		/// <param name="filename">Filename for the data configuration</param>
		/// <param name="xmlsearch">Path below the root node under which configuration values are looked up</param>
		/// <returns>true for success, false for some error</returns>
		public static bool SetConfigFile(string filename, string xmlsearch)
		{
			#region File Read in
			try
			{
				// Loading and parsing both happen in this constructor. A missing file and
				// malformed XML land in the same catch below.
				xPathDoc = new XPathDocument(filename);
				xNav = xPathDoc.CreateNavigator();
			}
			catch(Exception e)
			{
				FlagError("Failed loading XML Configuration file: "
					+ filename + " (" + e.Message + ")" );
				// Both fields are nulled so the getters return false rather than query a document
				// left from an earlier call.
				xPathDoc = null;
				xNav = null;
				return false;
			}
			#endregion

			// Trailing slashes are stripped because GetAsString adds its own "/". For example,
			// "Arm/Limits/" becomes "Arm/Limits". A null xmlsearch throws here, outside the try,
			// after the file has already loaded.
			searchBase = xmlsearch.TrimEnd('/');
			return true;
		}

		/// <summary>
		/// Gets configuration data as a string
		/// </summary>
		/// <param name="name">Name of node in xml file (e.g., Frame_Width)</param>
		/// <param name="val">String to be filled with return value.  Unchanged on error.</param>
		/// <returns>true if conversion and retrieval of data successful, false for error</returns>
		public static bool GetAsString(string name, ref string val)
		{
			if(xNav == null)
				return false;
			try
			{
				// This query searches the whole document for the XMLConfig root. With searchBase
				// "Arm" and name "Frame_Width", it becomes "//XMLConfig/Arm/Frame_Width". If
				// several nodes match, the first in document order is used.
				XPathNavigator nav = xNav.SelectSingleNode("//" + XMLROOT + "/" + searchBase + "/" + name);
				if(nav != null)
				{
					// Value is the concatenated text of the node and all its descendants. A node
					// that is present but empty therefore returns true with "".
					val = nav.Value;
					return true;
				}
				
			}
			catch(Exception e)
			{
				FlagError("Query for \"//" + XMLROOT + "/" + searchBase + "/" + name + "\" failed (" + e.Message + ")");
				return false;
			}
			// A missing node is not flagged as an error. Callers can keep a default value without
			// GetErrors filling up.
			return false;
		}

	
		/// <summary>
		/// Gets configuration data as an integer
		/// </summary>
		/// <param name="name">Name of node in xml file (e.g., Frame_Width)</param>
		/// <param name="val">Int to be filled with return value.  Unchanged on error.</param>
		/// <returns>true if conversion and retrieval of data successful, false for error</returns>
		public static bool GetAsInt(string name, ref int val)
		{
			string temp = null;
			if(! GetAsString(name, ref temp))
				return false;
			try
			{
				// Convert.ToInt32 parses with the current culture. It throws on empty text, on a
				// non-number such as "1.5", and on values outside the Int32 range, and each of
				// these is flagged below.
				val = Convert.ToInt32(temp);
				return true;
			}
			catch(Exception e)
			{
				FlagError(name + ": Could not convert \"" + temp + "\" to int (" + e.Message + ")");
				return false;
			}
		}

		/// <summary>
		/// Gets configuration data as a double
		/// </summary>
		/// <param name="name">Name of node in xml file (e.g., Frame_Width)</param>
		/// <param name="val">Double to be filled with return value.  Unchanged on error.</param>
		/// <returns>true if conversion and retrieval of data successful, false for error</returns>
		public static bool GetAsDouble(string name, ref double val)
		{
			string temp = null;

			if(! GetAsString(name, ref temp))
				return false;

			try
			{
				val = Convert.ToDouble(temp, System.Globalization.CultureInfo.InvariantCulture);
				return true;
			}
			catch(Exception e)
			{
				FlagError(name + ": Could not convert \"" + temp + "\" to double (" + e.Message + ")");
				return false;
			}
		}


		/// <summary>
		/// Allows a user to flag an error to be output when necessary
		/// </summary>
		/// <param name="err">Error string to flag</param> 
		public static void FlagError(string err)
		{
			errList.Add(err);
		}
		
		/// <summary>
		/// Returns an array of string errors
		/// </summary>
		/// <returns>Array of strings containing errors</returns>
		public static string[] GetErrors()
		{
			// This returns a snapshot. Errors flagged after the call do not appear in the returned
			// array.
			return (string[])errList.ToArray(typeof(string));
		}
	}
}

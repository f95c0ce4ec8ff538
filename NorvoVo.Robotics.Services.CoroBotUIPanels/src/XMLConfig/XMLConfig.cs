using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Xml.XPath;

namespace XMLConfig
{
	/// <summary>
	/// A static class that provides access to the configuration file.
	/// </summary>
	/// 
	/// <remarks>
	/// This class contains per-application static members to present
	/// the XML configuration file contents to the rest of the application.
	/// The configuration file is loaded by SetConfigFile().
	/// </remarks>
	public static class XMLConfig
	{
		// Internal Members
		static XPathDocument xPathDoc = null;
		static XPathNavigator xNav = null;
		static string searchBase = null;

		static ArrayList errList = new ArrayList( DEFAULT_ERR_SIZE );

		const string XMLROOT = "XMLConfig";
		const int DEFAULT_ERR_SIZE = 10;

		/// <summary>
		/// Set the configuration file.
		/// </summary>
		/// 
		/// <returns>
		/// True on success, false otherwise - use GetErrors() to 
		/// get additional diagnostics.
		/// </returns>
		public static bool SetConfigFile( string filename, string xmlsearch )
		{
			try
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				// Ignoring the DTD and clearing the resolver keeps loading from fetching external
				// entities or schemas.
				settings.DtdProcessing = DtdProcessing.Ignore;
				settings.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create( filename, settings ))
				{
					xPathDoc = new XPathDocument( reader );
				}
				// Only reached when parsing succeeded, so a navigator exists only for a loaded
				// file.
				xNav = xPathDoc.CreateNavigator();
			}
			catch (Exception e)
			{
				FlagError( "Failed loading XML Configuration file: " + filename + " (" + e.Message + ")" );
				// Clearing both on failure makes every later Get call return false instead of
				// reading a stale file.
				xPathDoc = null;
				xNav = null;
				return false;
			}
			// Trailing slashes are trimmed so the path joins with a single "/"; for example
			// "Robot/Arm/" becomes "Robot/Arm". A null search string throws here, outside the try.
			searchBase = xmlsearch.TrimEnd('/');
			return true;
		}


		/// <summary>
		/// Get the configuration value associated with a node.
		/// </summary>
		/// 
		/// <returns>
		/// If the value was retrieved, the <paramref name="val"/> is set with the 
		/// value and the method returns true.  If an error occurred, an error string
		/// is placed in the error list (see GetErrors()) and <paramref name="val"/> is untouched
		/// with the method returning false. 
		/// </returns>
		public static bool GetAsString( string name, ref string val )
		{
			XPathNavigator dataNode;

			// With no file loaded, returns false without recording an error; a missing node does
			// the same.
			if (xNav != null)
				try
				{
					dataNode = xNav.SelectSingleNode( "//XMLConfig/" + searchBase + "/" + name );
					if (dataNode != null)
					{
						val = dataNode.Value;
						return true;
					}
				}
				catch (Exception e)
				{
					FlagError( "Query for \"//XMLConfig/" + searchBase + "/" + name + "\" failed (" + e.Message + ")" );
					return false;
				}

			return false;
		}

		public static bool GetAsInt( string name, ref int val )
		{
			string sval = null;

			if (GetAsString( name, ref sval ))
			{
				try
				{
					// Culture-dependent parse; a null or malformed string lands in the catch and
					// is recorded.
					val = Convert.ToInt32( sval );
					return true;
				}
				catch (Exception e)
				{
					FlagError( name + ": Could not convert \"" + sval + "\" to int (" + e.Message + ")" );
					return false;
				}
			}
			else
				return false;
		}

		public static bool GetAsDouble( string name, ref double val )
		{
			string sval = null;

			if (GetAsString( name, ref sval ))
			{
				try
				{
					// Uses the invariant culture: the file writes decimals with a point.
					val = Convert.ToDouble( sval, System.Globalization.CultureInfo.InvariantCulture );
					return true;
				}
				catch (Exception e)
				{
					FlagError( name + ": Could not convert \"" + sval + "\" to double (" + e.Message + ")" );
					return false;
				}
			}
			else
				return false;
		}
		

		// Record an error message.
		public static void FlagError( string err )
		{
			// The list only grows; errors accumulate for the life of the process.
			errList.Add( err );
		}
		// Get all error text recorded so far.  Returns an empty string array if there are no errors.
		public static string[] GetErrors()
		{
			return (string[])errList.ToArray( typeof( string ) );
		}
	}
}

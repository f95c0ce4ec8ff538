using System;
using System.Xml.XPath;
using System.Collections;


namespace XMLConfig
{
	/// <summary>
	/// Loads and queries XML files for configuration values.
	/// </summary>
	public static class XMLConfig
	{
		private static XPathDocument		xPathDoc	= null;
		private static XPathNavigator		xNav		= null;
		private static string		searchBase	= null;
		/// <summary>
		/// The capacity is only an initial size; the list grows past ten entries.
		/// </summary>
		private static ArrayList 	errList 	= new ArrayList( DEFAULT_ERR_SIZE );

		///CONSTANTS//////////////////////////
		private const string XMLROOT			= "XMLConfig";
		private const int	 DEFAULT_ERR_SIZE	= 10;
		/////////////////////////////////////

		/// <summary>
		/// Opens the XML file and hands it off to the XPathNavigator
		/// </summary>
		/// <param name="filename">XML file that configuration details will be pulled from</param>
		/// <returns>Bool if operation was sucessful</returns>
		public static bool SetConfigFile(string filename, string xmlsearch)
		{
			try
			{
				xPathDoc	= new XPathDocument( filename );
				xNav		= xPathDoc.CreateNavigator();
			}
			catch(Exception e)
			{
				FlagError( "Failed loading XML Configuration file: "+filename+" ("+e.Message+")" );
				// Cleared so that later queries fail instead of reading a previously loaded file.
				xPathDoc	= null;
				xNav		= null;
				return false;
			}

			// xmlsearch must not be null. Trailing slashes are trimmed because the query adds its
			// own "/" before the name. searchBase changes only after a successful load.
			searchBase = xmlsearch.TrimEnd( new char[]{'/'} );
			return true;
		}

		/// <summary>
		///	Gets the value of the specified attribute from the currently loaded XMLconfig file
		/// </summary>
		/// <param name="name">Name of Config attribute to return</param>
		/// <param name="val">string that is populated by the value</param>
		/// <returns>Bool if operation was successful</returns>
		public static bool GetAsString( string name, ref string val )
		{
			if( xNav != null )
			{
				try
				{	//Query navigator
					// With searchBase "SSC32" and name "BaudRate" the query is
					// "//XMLConfig/SSC32/BaudRate". The leading "//" finds the root element at any
					// depth, and only the first matching node is used.
					XPathNavigator node = xNav.SelectSingleNode("//"+XMLROOT+"/"+searchBase+"/"+name);

					if( node != null )
					{   //Value found
						val = node.Value;
						return true;
					}
				}
				catch( Exception e )
				{	//query invlaid
					FlagError( "Query for \"//"+XMLROOT+"/"+searchBase+"/"+name+"\" failed ("+e.Message+")" );
					return false;
				}
			}
			// No file loaded and node not found both end here without logging an error, and val is
			// left unchanged.
			return false;
		}

		/// <summary>
		///	Gets the value of the specified attribute and attempts to convert it to an int
		/// </summary>
		/// <param name="name">Name of Config attribute to return</param>
		/// <param name="val">int that is populated by the value</param>
		/// <returns>Bool if operation was successful</returns>
		public static bool GetAsInt( string name, ref int val )
		{	//Strip value to string then convert to int	
			string tempVal = null;
			if( XMLConfig.GetAsString( name, ref tempVal ) )
			{
				try
				{	//parse the string into an int
					// An empty or non-numeric value throws here and is reported through FlagError.
					val = Convert.ToInt32( tempVal );
					return true;
				}
				catch( Exception e )
				{	//not a valid Int
					FlagError( name+": Could not convert \""+tempVal+"\" to int ("+e.Message+")" );
					return false;
				}
			}
			else
				return false;
		}

		/// <summary>
		///	Gets the value of the specified attribute and attempts to convert it to a double
		/// </summary>
		/// <param name="name">Name of Config attribute to return</param>
		/// <param name="val">double that is populated by the value</param>
		/// <returns>Bool if operation was successful</returns>
		public static bool GetAsDouble( string name, ref double val )
		{	//Strip value to string then convert to double
			string tempVal = null;
			if( XMLConfig.GetAsString( name, ref tempVal ) )
			{
				try
				{	//parse the string into an double
					val = Convert.ToDouble( tempVal, System.Globalization.CultureInfo.InvariantCulture );
					return true;
				}
				catch( Exception e )
				{	//not a valid double
					FlagError( name+": Could not convert \""+tempVal+"\" to double ("+e.Message+")" );
					return false;
				}
			}
			else
				return false;
		}

		/// <summary>
		///	Flags an error with the class and adds it to the error list
		/// </summary>
		/// <param name="err">Error description</param>
		public static void FlagError( string err )
		{
			// Errors only accumulate; nothing here removes them.
			errList.Add( err );
		}

		/// <summary>
		///	Returns a string[] of all errors attributed to the class
		/// </summary>
		/// <returns>string[] of errors</returns>
		public static string[] GetErrors()
		{
			// Returns a snapshot copy; later errors do not appear in an array already returned.
			return (string[])errList.ToArray( typeof(string) );
		}
	}
}

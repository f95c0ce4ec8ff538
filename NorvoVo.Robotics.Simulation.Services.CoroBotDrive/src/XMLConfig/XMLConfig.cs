/*
 * Reads settings from one XML file at a time: SetConfigFile loads the document and a search path,
 * and the getters then look up elements under XMLConfig, that path and the setting name. GetAsInt
 * and GetAsDouble call GetAsString and convert its text. All state is static and shared, so every
 * caller reads the most recently loaded file. Failures do not throw; they return false, and many
 * also add a message to an error list.
 */
using System;
using System.Collections;
using System.Xml.XPath;

namespace XMLConfig
{
	public static class XMLConfig
		{
		#region XML Vars
			private static XPathDocument xPathDoc = null;
			private static XPathNavigator xNav = null;
			private static string searchBase = null;
			private const string XMLROOT = "XMLConfig";
		#endregion

		#region Error Vars
			/// <summary>
			/// Messages accumulate here for the whole process; nothing shown removes them.
			/// </summary>
			private static ArrayList errList = new ArrayList(DEFAULT_ERR_SIZE);
			private const int DEFAULT_ERR_SIZE = 10;
		#endregion

		// explictly load a specified XML configuration file
		public static bool SetConfigFile(string filename, string xmlsearch)
			{
			try
				{
				xPathDoc = new XPathDocument(filename);
				xNav = xPathDoc.CreateNavigator();
				}
			catch (Exception e)
				{
				FlagError("Failed loading XML Configuration file: " + filename + " (" + e.Message + ")");
				xPathDoc = null;
				xNav = null;
				return false;
			}
			// Trailing slashes are trimmed so "Drive/" and "Drive" both give
			// //XMLConfig/Drive/name without an empty step.
			searchBase = xmlsearch.TrimEnd(new char[] { '/' } );
			return true;
			}

		// query the currently loaded XML config file for a specific value
		public static bool GetAsString( string name, ref string val)
			{
			 if (xNav != null)
				{
				XPathNavigator findNode;
				try
					{
					findNode = xNav.SelectSingleNode("//" + XMLROOT + "/" + searchBase + "/" + name );
				
					if (findNode != null)
						{
						val = findNode.Value;
						return true;
						}
					}
				catch (Exception e)
					{
					FlagError("Query for \"//" + XMLROOT + "/" + searchBase + "/" + name + "\" failed (" + e.Message + ")");
					return false;
					}
				}
			 // Reached when no file is loaded or the node is missing; val keeps its old value and
			 // no error is recorded.
			 return false;
			}

		public static bool GetAsInt( string name, ref int val)
			{
			string valAsString = null;
			if (GetAsString(name, ref valAsString))
				{
				try
					{
					val = Convert.ToInt32(valAsString);
					return true;
					}
				catch (Exception e)
					{
					FlagError(name + ": Could not convert \"" + valAsString + "\" to int (" + e.Message + ")");
					return false;
					}
				}
			else
				{
				return false;
				}
			}

		public static bool GetAsDouble( string name, ref double val)
			{
			string valAsString = null;
			if (GetAsString(name, ref valAsString))
				{
				try
					{
					// The invariant culture makes "0.5" parse the same on every machine locale.
					val = Convert.ToDouble(valAsString, System.Globalization.CultureInfo.InvariantCulture);
					return true;
					}
				catch (Exception e)
					{
					FlagError(name + ": Could not convert \"" + valAsString + "\" to double (" + e.Message + ")");
					return false;
					}
				}
			else
				{
				// Here the caller's val is reported as the default it keeps.
				FlagError("Failed to get " + searchBase + "/" + name + " from config file, using default: " + val);
				return false;
				}
			}

		public static void FlagError(string err)
			{
			errList.Add(err);	
			}

		public static string[] GetErrors()
			{
			// Returns a copy, so callers cannot change the stored list.
			return (string[])errList.ToArray(typeof(string));
			}
		}
	}

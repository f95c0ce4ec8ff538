/*
 * Static XML configuration reader. SetConfigFile loads a document and stores a search path,
 * GetAsString selects the node "//XMLConfig/<path>/<name>", and GetAsInt and GetAsDouble convert
 * that text. Failures do not throw out of these methods: each is recorded as a message in a shared
 * list that GetErrors returns. Lookups made before a successful load return false.
 */
using System;
using System.Collections;
using System.Xml.XPath;

namespace XMLConfig {
  public static class XMLConfig {
    private const string XMLROOT = "XMLConfig";
    private const int DEFAULT_ERR_SIZE = 10;

    public static bool SetConfigFile(string filename, string xmlsearch) {
      try {
        xPathDoc = new XPathDocument(filename);
        xNav = xPathDoc.CreateNavigator();
      } catch (Exception e) {
        FlagError("Failed loading XML Configuration file: " + filename + " (" + e.Message + ")");
        xPathDoc = null;
        xNav = null;
        return false;
      }
      // Trailing slashes are trimmed so the query joins its parts with one slash, e.g. "A/B/"
      // becomes "A/B".
      searchBase = xmlsearch.TrimEnd(new char[] {'/'});
      return true;
    }

    /// <summary>
    /// On a false return val is left untouched, so callers can pre-fill it with a default.
    /// </summary>
    public static bool GetAsString(string name, ref string val) {
      if (xNav != null) {
	try {
	  XPathNavigator navi;
	  navi = xNav.SelectSingleNode("//" +XMLROOT+ "/" +searchBase+ "/" +name);
	  if (navi != null) {
	    val = navi.Value;
	    return true;
	  }
	} catch (Exception e) {
	  FlagError("Query for \"//"+ XMLROOT + "/" + searchBase + "/" + name + "\" failed (" + e.Message + ")");
	  return false;
	}
      }
      return false;
    }
    public static bool GetAsInt(string name, ref int val) {
      string strRead = null;
      if (GetAsString(name, ref strRead)) {
	try {
	  val = Convert.ToInt32(strRead);
	  return true;
	} catch (Exception e) {
	  FlagError(name + ": Could not convert \"" + strRead + "\" to int (" + e.Message + ")");
	  return false;
	}
      }
      return false;
    }
    public static bool GetAsDouble(string name, ref double val) {
      string strRead = null;
      if (GetAsString(name, ref strRead)) {
	try {
	  // InvariantCulture makes "0.5" parse the same under every machine locale.
	  val = Convert.ToDouble(strRead, System.Globalization.CultureInfo.InvariantCulture);
	  return true;
	} catch (Exception e) {
	  FlagError(name + ": Could not convert \"" + strRead + "\" to double (" + e.Message + ")");
	  return false;
	}
      }
      return false;
    }

    public static void FlagError(string err) {
      errList.Add(err);
    }
    public static string[] GetErrors() {
      return((string[])errList.ToArray(typeof(string)));
    }

    private static XPathDocument         xPathDoc = null;
    private static XPathNavigator        xNav = null;
    private static string                searchBase = null;
    private static ArrayList             errList = new ArrayList(DEFAULT_ERR_SIZE);
  }
}

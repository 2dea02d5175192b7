using System;
using System.Text.RegularExpressions;

namespace MyLibrary
{
	/// <summary>
	/// Fills a repository's fixed SQL with a caller's select list, SET list, filter and ordering;
	/// an empty argument leaves that part as it is.
	/// </summary>
	public static class SqlExtension
	{
		public static string SelectExtension(this string pSQL, string pSELECT, string pWHERE, string pORDER)
		{
			if (!string.IsNullOrEmpty(pSELECT))
			{
				pSQL = new Regex(@"\*").Replace(pSQL, m => pSELECT, 1);
			}
			if (!string.IsNullOrEmpty(pORDER))
			{
				pSQL = Regex.Replace(pSQL, "ORDER BY .*", m => "ORDER BY " + pORDER);
			}
			return pSQL.WhereExtension(pWHERE);
		}

		public static string DeleteSqlExtension(this string pSQL, string pWHERE)
		{
			return pSQL.WhereExtension(pWHERE);
		}

		public static string UpdateSqlExtension(this string pSQL, string pSET, string pWHERE)
		{
			if (!string.IsNullOrEmpty(pSET))
			{
				pSQL = Regex.Replace(pSQL, @"SET [\s\S]*?(?=\s+FROM )", m => "SET " + pSET);
			}
			return pSQL.WhereExtension(pWHERE);
		}

		private static string WhereExtension(this string pSQL, string pWHERE)
		{
			return string.IsNullOrEmpty(pWHERE) ? pSQL : pSQL.Replace("WHERE 1 = 1", "WHERE 1 = 1" + Environment.NewLine + pWHERE);
		}
	}
}

// Record set class
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

class MSWRow
{
    public string[] Values;
    public MSWRow(string[] tmpVals)
    { Values = tmpVals; }
}
class MSWRecordSet
{
    private string[,] Grid;
    public string[] Columns;
    public List<MSWRow> Rows = new List<MSWRow>();
    public int RowIndex = -1;
    public Hashtable Fields = new Hashtable();

    public MSWRecordSet() { }

    public bool Read()
    {
        RowIndex++;
        if(RowIndex >= Rows.Count)
        {
            return false;
        }
        //connect read field ["Column Name"] with the actual values of that row
        for (int i = 0; i < Columns.Length; i++)
        {
            Fields[Columns[i]] = Rows[RowIndex].Values[i];
        }
        return true;
    }
}

// Sub-class that holds information about the parsing process
class MSWParsingInfo
{
    public bool HasContent;
    public MSWParsingInfo() { }
}

// A result parser. This class extracts the result block from the response
// and turns it into a record set. At the moment no other cases are supported
class MSWResultParser
{
    private string RawData = string.Empty;
    public string RawContentPart = string.Empty;

    public MSWParsingInfo ParsingInfo = new MSWParsingInfo();
    public MSWRecordSet RecordSet = new MSWRecordSet();

    public MSWResultParser(string data)
    {
        RawData = data;
        ParsingInfo.HasContent = GetContentPart();
        if (ParsingInfo.HasContent)
        {
            RecordSet = GetResultSet();
        }
    }
    private MSWRecordSet GetResultSet()
    {
        MSWRecordSet RS = new MSWRecordSet();
			int NumCols = 0;
			int NumRows = 0;
			RawContentPart = RawContentPart.Replace ("<br>", "|");
			string[] Lines = RawContentPart.Split (new char[]{ '|' });
			NumRows = Lines.Length - 1;
			for (int i = 0; i < Lines.Length; i++) {
				string[] TmpVals = Lines [i].Split (new char[]{ ';' });
				if (i == 0) {
					NumCols = TmpVals.Length;
					RS.Columns = TmpVals;
				} else {
					RS.Rows.Add (new MSWRow (TmpVals));
				}
			}
        return RS;
    }
    private bool GetContentPart()
    {
        bool Ret = true;
        if (RawData.Contains("#begin_result#") && RawData.Contains("#end_result#"))
        {
            int Start = RawData.IndexOf("#begin_result#") + "#begin_result#".Length;
            int End = RawData.IndexOf("#end_result#");
            RawContentPart = RawData.Substring(Start, End - Start);
        }
        else
        {
            Ret = false;
        }
        return Ret;
    }
}

class MSWRequestResult
{
    public bool Error;
    public string ReturnValue = string.Empty;
    public MSWRequestResult()
    { }
}

class MSWRequester
{
    private string RemoteScriptUrl = string.Empty;
    private string RemotePostData = string.Empty;
    // Constructor takes script URL and complete request object as input
    public MSWRequester(string ScriptURL, MSWRequestBody W)
    {
        RemoteScriptUrl = ScriptURL;
        RemotePostData = W.ToPost();
    }
    // This function should be called, when request should be performed
    public MSWRequestResult PerformRequest()
    {
        MSWRequestResult Res = new MSWRequestResult();
        try
        {
			WebRequest req = WebRequest.Create (RemoteScriptUrl);
			req.Method = "POST";
			byte[] BinPostData = Encoding.UTF8.GetBytes (RemotePostData);
			req.ContentType = "application/x-www-form-urlencoded";
			req.ContentLength = BinPostData.Length;
			Stream newStream = req.GetRequestStream ();
			newStream.Write (BinPostData, 0, BinPostData.Length);
			newStream.Close ();
			WebResponse resp = req.GetResponse ();
			newStream = resp.GetResponseStream ();
			StreamReader sr = new StreamReader (newStream);
			string responsString = sr.ReadToEnd ();
			Res.ReturnValue = responsString;
			sr.Close ();
			newStream.Close ();
			resp.Close ();
			return Res;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
// This is the request "object" it holds all the values and generates
// the proper post request string.
class MSWRequestBody
{
    public string mswtype = string.Empty;
    public string mswstatement = string.Empty;
    public string mswdata = string.Empty;
    public string mswdatabase = string.Empty;
    public MSWRequestBody(string type, string db, string state, string data)
    {
        mswtype = type;
        mswstatement = state;
        mswdata = data;
        mswdatabase = db;
    }
    public string ToPost()
    {
        StringBuilder SB = new StringBuilder();
        SB.Append("mswtype=" + Uri.EscapeDataString(mswtype));
        SB.Append("&mswdatabase=" + Uri.EscapeDataString(mswdatabase));
        SB.Append("&mswstatement=" + Uri.EscapeDataString(mswstatement));
        SB.Append("&mswdata=" + Uri.EscapeDataString(mswdata));
        return SB.ToString();
    }
}

// -----------------------------------------
// Main Wrapper Class
// -----------------------------------------
class MySQLWrapper : MonoBehaviour
{
    private string RemoteScriptUrl = string.Empty;

	/// <summary>
	/// Creates the URL.
	/// </summary>
	/// <param name="remoteURL">Remote URL represents the full path to the query script
	/// on the server.</param>
    public void MySQLCreateURL(string remoteURL)
    {
        RemoteScriptUrl = remoteURL;
    }
	/// <summary>
	/// Call this function to execute a SQL Query (e.g. SELECT).
	/// </summary>
	/// <returns>A MSWRecordSet that holds all the results, or null if the request failed.</returns>
	/// <param name="db">The database to access.</param>
	/// <param name="sql">A valid MySQL statement.</param>
	public MSWRecordSet Query (string db, string sql)
	{
		MSWRequestBody reqBody = new MSWRequestBody ("singlequery", db, sql, "n.d.");
		MSWRequester req = new MSWRequester (RemoteScriptUrl, reqBody);
		MSWRequestResult data = req.PerformRequest ();
		if (data == null)
		{
			return null;
		}

		MSWResultParser parser = new MSWResultParser (data.ReturnValue);
		return parser.RecordSet;
	}
	/// <summary>
	/// Call this function to execute a SQL Statement (e.g. INSERT or UPDATE).
	/// </summary>
	/// <returns>-1 if the request failed, otherwise 0.</returns>
	/// <param name="db">See Query!</param>
	/// <param name="sql">See Query!</param>
	public int NonQuery (string db, string sql)
	{
		MSWRequestBody reqBody = new MSWRequestBody ("singlenonquery", db, sql, "n.d.");
		MSWRequester req = new MSWRequester (RemoteScriptUrl, reqBody);
		MSWRequestResult data = req.PerformRequest ();
		if (data == null)
		{
			return -1;
		}

		MSWResultParser parser = new MSWResultParser (data.ReturnValue);
		return 0;
	}
}

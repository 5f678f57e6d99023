// --------------------------------------
// MSW Utils
// 		collection of smaller tools
// --------------------------------------
using System;
using System.IO;
static class MSWUtils
{
	/// <summary>
	/// Reads the CSV file. !!!ATTENTION: Note that nonheader rows are terminated by | NOT BY A LINE ENDING!!!
	/// </summary>
	/// <returns>A MSWRecordSet which holds all the read columns and rows</returns>
	/// <param name="Filename">Filename.</param>
	/// <param name="delimiter">Delimiter. Note that this MUST be a char.</param>
	public static MSWRecordSet ReadCSV (string Filename, char delimiter)
	{
		MSWRecordSet data = new MSWRecordSet();
		string FileContent = string.Empty;
		FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read);
		StreamReader sr = new StreamReader(fs);
		while(!sr.EndOfStream)
		{
			FileContent += sr.ReadLine();
			if(!sr.EndOfStream)
			{
				FileContent += "|";
			}
		}
		sr.Close();
		fs.Close();
		int NumCols = 0;
		int NumRows = 0;
		string[] Lines = FileContent.Split(new char[]{'|'});
		NumRows = Lines.Length-1;
		for(int i = 0; i < Lines.Length;i++)
		{
			string[] TmpVals = Lines[i].Split(new char[]{delimiter});
			if(i == 0)
			{
				NumCols = TmpVals.Length;
				data.Columns = TmpVals;
			} else
			{
				data.Rows.Add(new MSWRow(TmpVals));
			}
		}
		return data;
	}
}

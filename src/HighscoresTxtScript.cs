using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the best ten runs of the period in its GUIText: an "HStext_" object shows the one column
/// its name ends with, any other object whole rows.
/// </summary>
public class HighscoresTxtScript : MonoBehaviour
{
	// 0 weekly, 1 monthly, 2 all-time.
	public int highscoreMode=0;
	
	public void Update()
	{
		var rows=new List<string[]>();
		foreach(var line in PlayerPrefs.GetString("highscores").Split('\n'))
		{
			var row=line.Split('\t');
			if(row.Length<5)continue;
			var days=(System.DateTime.Now-System.DateTime.Parse(row[0])).TotalDays;
			if(highscoreMode==2||days<(highscoreMode==0?7:30))rows.Add(row);
		}
		rows.Sort((a,b)=>int.Parse(b[3]).CompareTo(int.Parse(a[3])));
		
		// Columns in the order of the row's fields.
		var column=System.Array.IndexOf(new string[]{"HStext_Date","HStext_Name","HStext_Title","HStext_Score","HStext_Combo"},name);
		var text="";
		for(var i=0;i<rows.Count&&i<10;i++)
		{
			if(column<0)text+=rows[i][2]+" "+rows[i][1]+" "+rows[i][3]+" "+rows[i][4]+"\n";
			else text+=rows[i][column]+"\n";
		}
		GetComponent<GUIText>().text=text;
	}
}

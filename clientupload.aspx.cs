/*
 * Takes an encrypted form value, turns it into a table of name/value rows, and uses the first
 * row's foldpath to pick a folder under a configured root. It then saves the posted file1 into
 * that folder and ends the response. UploadFold must run before UploadIsFinish, because it sets
 * the paths field that the save reads.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Lib.Common;
using BLL.BLL;
using Model.Model;


public partial class clientupload : AdminPageBase
{
	/// <summary>
	/// Segments are split on ';' and pairs on ','. lists has one slot fewer than arrs, so the last
	/// segment is dropped. For example, "group:a,foldpath:x;" gives one row with group=a and
	/// foldpath=x. Any exception is logged and the partly built table is returned, which may have
	/// no rows.
	/// </summary>
	private DataTable getDataTable(string text)
	{
		DataTable dt = new DataTable();
		DataRow dr = dt.NewRow();
		try
		{

			string[] arrs = DESEncrypt.Decrypt(text).ToString().Split(';');
			string[] lists = new string[arrs.Length - 1];
			0.To(arrs.Length - 2, i =>
			{
				lists[i] = arrs[i];
			});


			DataColumn dc;
			for (int i = 0; i < lists.Length; i++)
			{
				string[] childs = lists[i].ToString().Split(',');
				string[] names = new string[childs.Length];
				0.To(childs.Length - 1, k =>
				{
					names[k] = childs[k];
				});
				dr = dt.NewRow();
				0.To(names.Length - 1, j =>
				{
					string[] child = names[j].ToString().Split(Convert.ToChar(":"));
					dc = new DataColumn(child[0]);
					if (!dt.Columns.Contains(child[0]))
					{
						dt.Columns.Add(dc);
					}

					dr[child[0]] = child[1];

				});
				dt.Rows.Add(dr);
			}
		}
		catch (Exception ex)
		{
			Util.WriteLog(ex.Message);

		}
		return dt;
	}

	protected string getGroup()
	{
		DataTable dt = getDataTable(Request.Form["text"]);
		string group = string.Empty;
		if (dt.Rows.Count > 0)
		{
			group = dt.Rows[0]["group"].ToString();
		}
		return group;
	}

	string rootPath;

	protected void Page_Load(object sender, EventArgs e)
	{
		// Any other setting value leaves rootPath unset, and the page does nothing.
		switch (System.Configuration.ConfigurationManager.AppSettings["PusherWorkType"].ToString().Trim())
		{
			case Pub.Pusher.Files.FilesTools.WorkType.JBoss:
				rootPath = Pub.Pusher.Files.FilesTools.PathType;

				Boolean flag = UploadFold(rootPath);
				if (flag)
				{

					UploadIsFinish();


					Response.Write("Őý≥£šŁř?ŇŤ Ź”ŔŠŇ¶Ŕ" + file1.Value);
					Response.Flush();
					Response.Close();
					Response.End();

				}
				break;
			case Pub.Pusher.Files.FilesTools.WorkType.Tomcat:
				rootPath = System.Configuration.ConfigurationManager.AppSettings["RootPath"].ToString().Trim();

				Boolean flag1 = UploadFold(rootPath);
				if (flag1)
				{

					UploadIsFinish();


					Response.Write("Őý≥£šŁř?ŇŤ Ź”ŔŠŇ¶Ŕ" + file1.Value);
					Response.Flush();
					Response.Close();
					Response.End();

				}
				break;

		}

	}

	public Boolean UploadFold(string Content_Path)
	{
		string foldpath = string.Empty;


		DataTable dt = getDataTable(Request.Form["text"]);
		if (dt.Rows.Count > 0)
		{
			foldpath = dt.Rows[0]["foldpath"].ToString();
			// An empty foldpath writes a message and ends the response here.
			if (string.IsNullOrEmpty(foldpath))
			{
				Response.Write("ńŅ?????...");
				Response.Flush();
				Response.Close();
				Response.End();
			}
		}



		// With no rows, foldpath stays empty and the file is saved in the root itself.
		string path = Content_Path.Trim() + "\\" + foldpath;

		string rootFull = Path.GetFullPath(Content_Path.Trim() + "\\");
		string pathFull = Path.GetFullPath(path);
		// The trailing separator on rootFull rejects a foldpath that climbs out of the root. For
		// example, root C:\r with foldpath ..\x resolves to C:\x, which returns false.
		if (!pathFull.StartsWith(rootFull, StringComparison.OrdinalIgnoreCase))
		{
			return false;
		}

		if (!(Directory.Exists(path))) Directory.CreateDirectory(path);

		// This is read later by UploadIsFinish.
		paths = path + "\\";

		return true;
	}

	string paths = string.Empty;

	public void UploadIsFinish()
	{
		HttpPostedFile uploadFile = file1.PostedFile;

		if (file1.Value != "")
		{
			// GetFileName drops any directory part sent with the client file name.
			string fileName = Path.GetFileName(file1.Value);
			if (string.IsNullOrEmpty(fileName))
			{
				return;
			}

			uploadFile.SaveAs(paths + fileName);
		}

	}

	public void DeleteFold()
	{
		string filepath = Request.QueryString["filepath"].ToString();
		// The directory is deleted recursively. When it doesn't exist, nothing is written.
		if (Directory.Exists(filepath))
		{
			Directory.Delete(filepath, true);
			Response.Write("ň¶ŹŇĹ?Ň?...");
			Response.Flush();
			Response.Close();
			Response.End();
		}
	}
}

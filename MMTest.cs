/*
 * Writes each frame's Image.Data bytes from one MMFile to a single fixed path; FileMode.Create
 * truncates that file every pass, so only the last frame remains.
 */
using SeldeVan.MMs.MMLib;
using System.IO;
public static class MMTest
{
    public static void Main(string[] args)
    {
        MMFile f = MMFile.Open("D:\\test\\1.mms");
        foreach (MMFrame fm in f)
        {
            FileStream o = new FileStream("D:\\test\\a.jpg", FileMode.Create);
            o.Write(fm.Image.Data, 0, fm.Image.Data.Length);
            o.Close();
        }
    }
}

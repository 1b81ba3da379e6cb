using System;
using System.IO;

var note = new Note();
Console.WriteLine("SetField: " + BrivoNo.Func.SetField(ref note, "hello") + ", Text = " + note.Text);
Console.WriteLine("PlusStrings: " + RALDATOR_StringControl.Func.PlusStrings("Secu", null, "rity"));
string path = Path.Combine(Path.GetTempPath(), "note.dat");
Console.WriteLine("SaveField: " + RALDATOR_FileIO.Func.SaveField(path, note));
Note loaded = null;
// On a missing file LoadFiled still sets loaded to a new object, so Text can be read.
Console.WriteLine("LoadFiled: " + RALDATOR_FileIO.Func.LoadFiled(path, ref loaded) + ", Text = " + loaded.Text);

[Serializable]
public class Note
{
    public string Text;
}

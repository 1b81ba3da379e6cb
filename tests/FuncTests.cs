using System;
using System.IO;
using Xunit;

namespace Security.Tests
{
    [Serializable]
    public class Sample
    {
        public string Name;
        public int Count;
    }

    public class FuncTests
    {
        [Fact]
        public void SetFieldSetsOnlyAFieldOfExactlyTheValuesType()
        {
            var obj = new Sample();
            Assert.True(BrivoNo.Func.SetField(ref obj, "a"));
            Assert.Equal("a", obj.Name);
            // Cast to object, the value matches no field's type exactly, so the call fails and
            // Name keeps "a".
            Assert.False(BrivoNo.Func.SetField(ref obj, (object)"b"));
            Assert.Equal("a", obj.Name);
            // Through ref, SetField writes the tuple's Name element in place.
            var pair = (Name: "", Count: 0);
            Assert.True(BrivoNo.Func.SetField(ref pair, "c"));
            Assert.Equal("c", pair.Name);
        }

        [Fact]
        public void PlusStringsJoinsAndSkipsNulls()
        {
            Assert.Equal("ab", RALDATOR_StringControl.Func.PlusStrings("a", null, "b"));
            Assert.Equal("", RALDATOR_StringControl.Func.PlusStrings());
        }

        [Fact]
        public void SaveFieldThenLoadFiledRoundTripsEncrypted()
        {
            string path = Path.GetTempFileName();
            Assert.True(RALDATOR_FileIO.Func.SaveField(path, new Sample { Name = "secret", Count = 3 }));
            // The plain value must not appear in the saved file.
            Assert.DoesNotContain("secret", File.ReadAllText(path));
            Sample back = null;
            Assert.True(RALDATOR_FileIO.Func.LoadFiled(path, ref back));
            // Refused before it is built: not from Sample's assemblies.
            RALDATOR_FileIO.Func.SaveField(path, new System.Collections.Generic.LinkedList<int>());
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => RALDATOR_FileIO.Func.LoadFiled(path, ref back));
            File.Delete(path);
            // Checked after the refused load, so a throw leaves back as the first load set it.
            Assert.Equal("secret", back.Name);
            Assert.Equal(3, back.Count);
        }

        [Fact]
        public void LoadFiledOnMissingFileReturnsFalseAndANewObject()
        {
            Sample back = null;
            // A fresh Guid name makes sure the file does not exist.
            Assert.False(RALDATOR_FileIO.Func.LoadFiled(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), ref back));
            Assert.NotNull(back);
        }
    }
}

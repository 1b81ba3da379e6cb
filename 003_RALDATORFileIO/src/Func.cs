using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

namespace RALDATOR_FileIO
{
    public static class Func
    {
        static string Key = "KEY_PLACEHOLDER_";
        static string IV = "IV_PLACEHOLDER__";

        // 암호화 저장
        public static bool SaveField<T>(string path, T cls)
        {
            BinaryFormatter bf = new BinaryFormatter();

            RijndaelManaged rm = new RijndaelManaged();
            rm.KeySize = 128;
            rm.Key = Encoding.UTF8.GetBytes(Key);
            rm.IV = Encoding.UTF8.GetBytes(IV);

            var encryptor = rm.CreateEncryptor(rm.Key, rm.IV);

            using (Stream fs = File.Create(path))
            {
                using(Stream cs = new CryptoStream(fs, encryptor, CryptoStreamMode.Write))
                {
                    bf.Serialize(cs, (object)cls);
                    cs.Close();
                }
            }
            return true;
        }

        // 암호화 로드
        public static bool LoadFiled<T>(string Path, ref T cls)
            where T : new()
        {
            if (cls == null)
            {
                cls = new T();
            }

            if (!File.Exists(Path))
                return false;

            BinaryFormatter bf = new BinaryFormatter();

            RijndaelManaged rm = new RijndaelManaged();
            rm.KeySize = 128;
            rm.Key = Encoding.UTF8.GetBytes(Key);
            rm.IV = Encoding.UTF8.GetBytes(IV);

            var decryptor = rm.CreateDecryptor(rm.Key, rm.IV);

            using (Stream fs = File.Open(Path, FileMode.Open))
            {
                using (Stream cs = new CryptoStream(fs, decryptor, CryptoStreamMode.Read))
                {
                    cls = (T)bf.Deserialize(cs);
                    fs.Close();
                }
            }
            return true;
        }
    }
}

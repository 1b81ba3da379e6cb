/*
 * Serializes an object with BinaryFormatter through a Rijndael (AES) stream into a file and reads
 * it back, with SaveField and LoadFiled sharing the same Key and IV. Loading deserializes through
 * TypeBinder, which accepts a type only if all its parts come from assemblies reached from T.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace RALDATOR_FileIO
{
    public static class Func
    {
        /// <summary>
        /// Each string becomes its UTF-8 bytes and must give exactly 16 bytes, matching KeySize 128
        /// and the default 128-bit block, or setting rm.Key or rm.IV throws.
        /// </summary>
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
                    bf.Serialize(cs, cls);
                    cs.Close();
                }
            }
            // Every failure arrives as an exception, so true only means nothing threw.
            return true;
        }

        // 암호화 로드
        public static bool LoadFiled<T>(string Path, ref T cls)
            where T : new()
        {
            // For reference types the caller gets a new T even when the file is missing and false
            // is returned.
            if (cls == null)
            {
                cls = new T();
            }

            if (!File.Exists(Path))
                return false;

            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new TypeBinder<T>();

            RijndaelManaged rm = new RijndaelManaged();
            rm.KeySize = 128;
            rm.Key = Encoding.UTF8.GetBytes(Key);
            rm.IV = Encoding.UTF8.GetBytes(IV);

            var decryptor = rm.CreateDecryptor(rm.Key, rm.IV);

            using (Stream fs = File.Open(Path, FileMode.Open))
            {
                using (Stream cs = new CryptoStream(fs, decryptor, CryptoStreamMode.Read))
                {
                    // Wrong key or altered bytes throw during decryption or deserialization; a
                    // stored object of another allowed type throws at the cast.
                    cls = (T)bf.Deserialize(cs);
                    fs.Close();
                }
            }
            return true;
        }

        // Binds only types of the core library and of the assemblies of T and its fields' types,
        // so that a changed file can't make BinaryFormatter build any other type.
        class TypeBinder<T> : SerializationBinder
        {
            /// <summary>
            /// Static per closed T, so the walk from T runs once per T and later loads reuse it.
            /// </summary>
            static readonly HashSet<Type> seen = new HashSet<Type>();

            static TypeBinder()
            {
                Add(typeof(object));
                Add(typeof(T));
            }

            static void Add(Type t)
            {
                // A false seen.Add stops repeats and cycles, and core-library types are recorded
                // but their fields are not walked.
                foreach (Type p in Parts(t))
                    if (seen.Add(p) && p.Assembly != typeof(object).Assembly)
                        for (Type b = p; b != null; b = b.BaseType)
                            foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                                Add(f.FieldType);
            }

            static IEnumerable<Type> Parts(Type t)
            {
                // List<int[]> gives int, then the List<> definition.
                return t.HasElementType ? Parts(t.GetElementType())
                    : t.IsConstructedGenericType ? t.GetGenericArguments().SelectMany(Parts).Append(t.GetGenericTypeDefinition())
                    : new[] { t };
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                // The check is by assembly, so any type from an assembly of a seen type passes,
                // not only the seen types.
                if (type == null || !Parts(type).All(p => seen.Any(s => s.Assembly == p.Assembly)))
                    throw new SerializationException("Type not allowed: " + typeName);
                return type;
            }
        }
    }
}

// Stand-in for the sign-in SDK's encrypted persistence (SawtoothOpenId.Desktop.DataPersistence):
// one file per key in a folder of the local application data, JSON protected with DPAPI.
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;

namespace SawtoothOpenId.Desktop.DataPersistence
{
    public interface IDataProtector
    {
        byte[] Protect(byte[] data);
        byte[] Unprotect(byte[] data);
    }

    public class DpApiDataProtector : IDataProtector
    {
        public byte[] Protect(byte[] data)
        {
            return ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser);
        }

        public byte[] Unprotect(byte[] data)
        {
            return ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
        }
    }

    public interface IPersistData
    {
        string BasePath { get; }
        bool Exists(string key);
        T Retrieve<T>(string key);
        void Store<T>(string key, T value);
        void Delete(string key);
    }

    public class PersistEncryptedJson : IPersistData
    {
        private readonly IDataProtector protector;

        public PersistEncryptedJson(IDataProtector protector, string name)
        {
            this.protector = protector;
            BasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), name);
            Directory.CreateDirectory(BasePath);
        }

        public string BasePath { get; private set; }

        public bool Exists(string key)
        {
            return File.Exists(Path.Combine(BasePath, key));
        }

        /// <summary>
        /// A key that was never stored gives the default value.
        /// </summary>
        public T Retrieve<T>(string key)
        {
            if (!Exists(key))
                return default(T);
            var data = protector.Unprotect(File.ReadAllBytes(Path.Combine(BasePath, key)));
            using (var stream = new MemoryStream(data))
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
        }

        public void Store<T>(string key, T value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
                File.WriteAllBytes(Path.Combine(BasePath, key), protector.Protect(stream.ToArray()));
            }
        }

        public void Delete(string key)
        {
            File.Delete(Path.Combine(BasePath, key));
        }
    }
}

using System;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    /// <summary>
    /// Unpacks CMS enveloped data and picks GOST certificates from the current user's personal
    /// store.
    /// </summary>
    public class Decryptor
    {
        private readonly byte[] data;

        public Decryptor(byte[] data)
        {
            this.data = data;
        }

        public byte[] decrypt()
        {
            // Получаем хранилище сертификатов "Личные" (My) для текущего пользователя
            X509Store Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            // OpenExistingOnly makes Open throw if the store does not exist rather than creating
            // it.
            Store.Open(OpenFlags.OpenExistingOnly);

            EnvelopedCms cms = new EnvelopedCms(); //оболочка в которой закодировано содержимое
            cms.Decode(data); //раскодирование данны
            // Throws when no certificate in the store matches a recipient of the envelope.
            cms.Decrypt(Store.Certificates); //расшифровка их будет доступна только с сертификатами из указанного хранилища

            return cms.ContentInfo.Content;
        }

        /// <summary>
        /// Shows only GOST-signed certificates valid right now; returns null if the user picks none
        /// or cancels.
        /// </summary>
        public static X509Certificate2 GetSertificate()
        {
            //получаем их для указанного хранилища
            X509Store Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            Store.Open(OpenFlags.OpenExistingOnly);

            var collection = new X509Certificate2Collection();
            foreach (var cer in Store.Certificates)
            {
                // The algorithm's friendly name is matched in both Russian and Latin spelling.
                if (cer.SignatureAlgorithm.FriendlyName.Contains("ГОСТ") || cer.SignatureAlgorithm.FriendlyName.Contains("GOST"))
                {
                    collection.Add(cer);
                }
            }
            /* Пользователю показывается диалоговое окно со списком сертификатов из переданной коллекции, 
             * так как в параметре selectionType передается SingleSelection, то пользователю доступен выбор 
             * только одного сертификата из списка. 
             * Возвращается коллекция с выбранным сертификатом.
             */
            var selectedCollection = X509Certificate2UI.SelectFromCollection(
                collection.Find(X509FindType.FindByTimeValid, DateTime.Now, true),
                "Выбор сертификата",
                "Выберите сертификат из следующего списка",
                X509SelectionFlag.SingleSelection);
            if (selectedCollection.Count > 0)
            {
                return selectedCollection[0];
            }

            return null;
        }
    }
}

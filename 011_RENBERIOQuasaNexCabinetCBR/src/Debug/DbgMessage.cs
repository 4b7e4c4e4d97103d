/*
 * Holds a single sample message as a JSON literal that matches the shape of Message. It can be
 * deserialized and passed through DtoToReview without calling the service. It has no code of its
 * own.
 */
namespace RENBERIO.QuasaNex.CabinetCBR.Debug
{
    /// <summary>
    /// Its only member is a compile-time constant, so using it needs no setup and no instance.
    /// </summary>
    public static class DbgMessage
    {
        /// <summary>
        /// The verbatim string doubles every quote. The sample has five file entries, each with one
        /// http RepositoryInfo whose Path embeds the message Id and that file's Id. The two .sig
        /// entries point through SignedFile to the Id of another entry in the same list. TotalSize
        /// equals the sum of the sizes: 3449 + 957431 + 3449 + 58002 + 79777 = 1102108. Sender,
        /// CorrelationId and UpdatedDate are null and Receipts is empty. DtoToReview would
        /// therefore give five review files, no receipts, a null UpdatedDate and TotalSize 1102108,
        /// and would leave the Sender_* fields unset.
        /// </summary>
        public const string message = @"
        { 
            ""Id"": ""2bffdbbf-adb8-4b74-b406-b15700d3af69"",
            ""CorrelationId"": null,
            ""GroupId"": ""be0f38d9-5a63-4b75-88e2-91e95cbbe908"",
            ""Type"": ""inbox"",
            ""Title"": ""№ 16-2-4-2/31 от 19/04/2024 (16) Письма Деп. информационных технологий"",
            ""Text"": ""3 - 1381"",
            ""CreationDate"": ""2024-04-19T12:50:46Z"",
            ""UpdatedDate"": null,
            ""Status"": ""read"",
            ""TaskName"": ""Zadacha_3-1"",
            ""RegNumber"": ""16-2-4-2/31"",
            ""TotalSize"": 1102108,
            ""Sender"": null,
            ""Files"": [
              {
                    ""Id"": ""02a6a3d6-59f0-4e56-84cc-9ea4b6907509"",
                    ""Name"": ""ЭД_Письмо.docx.sig"",
                    ""Description"": null,
                    ""Encrypted"": false,
                    ""SignedFile"": ""8fe4d839-ebd9-4907-a817-8f9caa5ccecc"",
                    ""Size"": 3449,
                    ""RepositoryInfo"": [
                    {
                        ""RepositoryType"": ""http"",
                        ""Host"": ""https://portal5test.cbr.ru"",
                        ""Port"": 443,
                        ""Path"": ""back/rapi2/messages/2bffdbbf-adb8-4b74-b406-b15700d3af69/files/02a6a3d6-59f0-4e56-84cc-9ea4b6907509/download""
                    } ]
              },
              {
                    ""Id"": ""6f8268d4-ee1c-465e-a94d-097c078193a2"",
                    ""Name"": ""passport.xml"",
                    ""Description"": ""Паспорт РК"",
                    ""Encrypted"": false,
                    ""SignedFile"": null,
                    ""Size"": 957431,
                    ""RepositoryInfo"": 
                    [ {
                        ""RepositoryType"": ""http"",
                        ""Host"": ""https://portal5test.cbr.ru"",
                        ""Port"": 443,
                        ""Path"": ""back/rapi2/messages/2bffdbbf-adb8-4b74-b406-b15700d3af69/files/6f8268d4-ee1c-465e-a94d-097c078193a2/download""
                    } ]
              },
              {
                    ""Id"": ""77ea44cd-561f-4133-8430-6177f7ee80d2"",
                    ""Name"": ""Список рассылки.xlsx.sig"",
                    ""Description"": null,
                    ""Encrypted"": false,
                    ""SignedFile"": ""e6bcf038-59bb-43b5-8110-9d50f67f7e1c"",
                    ""Size"": 3449,
                    ""RepositoryInfo"": 
                      [ {
                            ""RepositoryType"": ""http"",
                            ""Host"": ""https://portal5test.cbr.ru"",
                            ""Port"": 443,
                            ""Path"": ""back/rapi2/messages/2bffdbbf-adb8-4b74-b406-b15700d3af69/files/77ea44cd-561f-4133-8430-6177f7ee80d2/download""
                     } ]
              },
              {
                    ""Id"": ""8fe4d839-ebd9-4907-a817-8f9caa5ccecc"",
                    ""Name"": ""ЭД_Письмо.docx"",
                    ""Description"": ""193978956.docx"",
                    ""Encrypted"": false,
                    ""SignedFile"": null,
                    ""Size"": 58002,
                    ""RepositoryInfo"": 
                    [ {
                        ""RepositoryType"": ""http"",
                        ""Host"": ""https://portal5test.cbr.ru"",
                        ""Port"": 443,
                        ""Path"": ""back/rapi2/messages/2bffdbbf-adb8-4b74-b406-b15700d3af69/files/8fe4d839-ebd9-4907-a817-8f9caa5ccecc/download""
                    } ]
              },
              {
                    ""Id"": ""e6bcf038-59bb-43b5-8110-9d50f67f7e1c"",
                    ""Name"": ""Список рассылки.xlsx"",
                    ""Description"": ""193978957.xlsx"",
                    ""Encrypted"": false,
                    ""SignedFile"": null,
                    ""Size"": 79777,
                    ""RepositoryInfo"": [
                    {
                        ""RepositoryType"": ""http"",
                        ""Host"": ""https://portal5test.cbr.ru"",
                        ""Port"": 443,
                        ""Path"": ""back/rapi2/messages/2bffdbbf-adb8-4b74-b406-b15700d3af69/files/e6bcf038-59bb-43b5-8110-9d50f67f7e1c/download""
                    } ] 
                }],
                ""Receipts"": []
        }";
    }
}

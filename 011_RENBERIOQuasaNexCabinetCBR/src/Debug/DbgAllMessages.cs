/*
 * Holds fixed JSON text shaped like a list of portal messages and hands it out as byte arrays, so
 * code that parses such a response can run without a network call. Two verbatim string constants
 * carry the data: a full list of messages, and a one-element list holding a single outgoing
 * message. Three static methods encode those constants, two as UTF-8 and one as Windows code page
 * 1251. Nothing is shared but the constants, every call builds a fresh array, and the methods can
 * be called in any order and from any thread.
 */
using System;

namespace RENBERIO.QuasaNex.CabinetCBR.Debug
{
    /// <summary>
    /// Static holder for canned message-list payloads. It has no fields other than the two
    /// constants and no constructor logic, so nothing needs initialising before use. Each public
    /// method turns one constant into bytes with a chosen encoding, which lets a caller feed the
    /// same text to code that reads a byte stream, such as a deserializer or a stream wrapper.
    /// Because the constants are compiled into the assembly, changing the sample data means editing
    /// the literals below and rebuilding.
    /// </summary>
    public static class DbgAllMessages
    {
        /// <summary>
        /// JSON array of sixteen message objects: fifteen with Type "inbox" and, last, one with
        /// Type "outbox". Every doubled quote in this verbatim literal becomes one quote in the
        /// string, so the text parses as ordinary JSON. The newline and indentation inside the
        /// literal are insignificant JSON whitespace. Each message's TotalSize equals the sum of
        /// its own Files sizes; for the first entry, 7442 + 950103 + 11668 = 969213. A file with a
        /// non-null SignedFile is a signature whose value is the Id of another file in the same
        /// Files list. Edits must keep these relations.
        /// </summary>
        private const string messages = @"
        [
            {
                ""Id"": ""039e018f-db26-4f61-bf74-aee800a17d18"",
                ""CorrelationId"": null,
                ""GroupId"": ""aa3b2d7b-5a74-4a4f-b847-d932de9a9366"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-4/48 от 05/08/2022 (16) Письма Деп. информационных технологий"",
                ""Text"": ""Список рассылки"",
                ""CreationDate"": ""2022-08-05T09:47:58Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-4/48"",
                ""TotalSize"": 969213,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""7c44ec73-02be-4797-8299-7896ec25bb76"",
                        ""Name"": ""Письмо.docx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""c136928c-5b41-43bb-a05f-c1e182051886"",
                        ""Size"": 7442,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/039e018f-db26-4f61-bf74-aee800a17d18/files/7c44ec73-02be-4797-8299-7896ec25bb76/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""7db89ddc-c97b-4575-a467-4a65dc2b41b1"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 950103,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/039e018f-db26-4f61-bf74-aee800a17d18/files/7db89ddc-c97b-4575-a467-4a65dc2b41b1/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""c136928c-5b41-43bb-a05f-c1e182051886"",
                        ""Name"": ""Письмо.docx"",
                        ""Description"": ""193787437.docx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 11668,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/039e018f-db26-4f61-bf74-aee800a17d18/files/c136928c-5b41-43bb-a05f-c1e182051886/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""159e80b4-e5b6-4b5b-879c-aee800b42bf5"",
                ""CorrelationId"": null,
                ""GroupId"": ""ca48a137-bf00-4d38-8c70-8ec36112979a"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-4/48ДСП от 05/08/2022 (16) Письма Деп. информационных технологий"",
                ""Text"": ""Список рассылки"",
                ""CreationDate"": ""2022-08-05T10:55:59Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-4/48ДСП"",
                ""TotalSize"": 1461929,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""233c33dd-6a27-4c51-899e-81054a15cee6"",
                        ""Name"": ""Письмо.docx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""e83a9819-798d-400b-a979-cbad21bf7cc4"",
                        ""Size"": 7442,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/159e80b4-e5b6-4b5b-879c-aee800b42bf5/files/233c33dd-6a27-4c51-899e-81054a15cee6/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""5f57dde2-8a4f-490b-a1e2-ec0db842370a"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 950431,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/159e80b4-e5b6-4b5b-879c-aee800b42bf5/files/5f57dde2-8a4f-490b-a1e2-ec0db842370a/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""e83a9819-798d-400b-a979-cbad21bf7cc4"",
                        ""Name"": ""Письмо.docx.enc"",
                        ""Description"": ""193787437.docx.enc"",
                        ""Encrypted"": true,
                        ""SignedFile"": null,
                        ""Size"": 504056,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/159e80b4-e5b6-4b5b-879c-aee800b42bf5/files/e83a9819-798d-400b-a979-cbad21bf7cc4/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""01da9a2e-6210-46ae-99ba-af3c00a6f222"",
                ""CorrelationId"": null,
                ""GroupId"": ""f74c9a01-6e93-4733-bd8c-93a5d7b3ed50"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-4/70 от 27/10/2022 (16) Письма Деп. информационных технологий"",
                ""Text"": ""тестовое сообщение ! ТЕСТ !проверка ФЗ Автоматическая обработка квитанций"",
                ""CreationDate"": ""2022-10-28T10:07:51Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-4/70"",
                ""TotalSize"": 1004896,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""6abebb3f-ecf2-4367-a8cd-c6cca6a606f4"",
                        ""Name"": ""ЭД_ХХХХ.docx"",
                        ""Description"": ""193808349.docx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 11447,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/01da9a2e-6210-46ae-99ba-af3c00a6f222/files/6abebb3f-ecf2-4367-a8cd-c6cca6a606f4/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""9e760ad4-b979-4a79-b418-991d022bf9bc"",
                        ""Name"": ""Список рассылки.xlsx"",
                        ""Description"": ""193808351.xlsx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 36145,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/01da9a2e-6210-46ae-99ba-af3c00a6f222/files/9e760ad4-b979-4a79-b418-991d022bf9bc/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""a72f9b2c-ba81-4e8d-afab-240b0d1ba479"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""9e760ad4-b979-4a79-b418-991d022bf9bc"",
                        ""Size"": 3261,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/01da9a2e-6210-46ae-99ba-af3c00a6f222/files/a72f9b2c-ba81-4e8d-afab-240b0d1ba479/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""aeca496c-a213-4094-bdff-5a1f8ee88374"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 950782,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/01da9a2e-6210-46ae-99ba-af3c00a6f222/files/aeca496c-a213-4094-bdff-5a1f8ee88374/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""eaf944ee-73c5-468d-96c1-fd0e3bf8ed5c"",
                        ""Name"": ""ЭД_ХХХХ.docx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""6abebb3f-ecf2-4367-a8cd-c6cca6a606f4"",
                        ""Size"": 3261,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/01da9a2e-6210-46ae-99ba-af3c00a6f222/files/eaf944ee-73c5-468d-96c1-fd0e3bf8ed5c/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""61a90c7e-4464-4034-bb09-af6500aed917"",
                ""CorrelationId"": null,
                ""GroupId"": ""8d31d0ab-c951-45fd-9579-561337328aa2"",
                ""Type"": ""inbox"",
                ""Title"": ""Массовая рассылка в соответствии с 115-ФЗ (639-П)"",
                ""Text"": """",
                ""CreationDate"": ""2022-12-08T10:36:37Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_1-33"",
                ""RegNumber"": null,
                ""TotalSize"": 91406,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""7e12f019-4107-4433-a09f-fd590cdf7009"",
                        ""Name"": ""test.xml.enc"",
                        ""Description"": null,
                        ""Encrypted"": true,
                        ""SignedFile"": null,
                        ""Size"": 88145,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/61a90c7e-4464-4034-bb09-af6500aed917/files/7e12f019-4107-4433-a09f-fd590cdf7009/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""b81b3a41-76ee-471c-92ce-eca22700c4df"",
                        ""Name"": ""test.xml.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""7e12f019-4107-4433-a09f-fd590cdf7009"",
                        ""Size"": 3261,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/61a90c7e-4464-4034-bb09-af6500aed917/files/b81b3a41-76ee-471c-92ce-eca22700c4df/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""9702872d-eddb-45e5-9d36-af6b00cbcc86"",
                ""CorrelationId"": null,
                ""GroupId"": ""034ce877-4c29-4a3f-afab-514d3ec4f6de"",
                ""Type"": ""inbox"",
                ""Title"": ""Массовая рассылка в соответствии с 115-ФЗ (639-П)"",
                ""Text"": """",
                ""CreationDate"": ""2022-12-14T12:22:14Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_1-33"",
                ""RegNumber"": null,
                ""TotalSize"": 97544,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""0781c9b6-36f7-483c-8607-97fcaace0faf"",
                        ""Name"": ""test.xml.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""3a9737e9-e021-4f61-96d6-a92067edb5c2"",
                        ""Size"": 3261,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/9702872d-eddb-45e5-9d36-af6b00cbcc86/files/0781c9b6-36f7-483c-8607-97fcaace0faf/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""3a9737e9-e021-4f61-96d6-a92067edb5c2"",
                        ""Name"": ""test.xml.enc"",
                        ""Description"": null,
                        ""Encrypted"": true,
                        ""SignedFile"": null,
                        ""Size"": 94283,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/9702872d-eddb-45e5-9d36-af6b00cbcc86/files/3a9737e9-e021-4f61-96d6-a92067edb5c2/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""6af90e02-b7dd-4b2f-b996-b00000a0b76d"",
                ""CorrelationId"": null,
                ""GroupId"": ""3b244dd0-aa6d-46a3-9871-c0287503f638"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-4/4 от 12/05/2023 (16) Письма Деп. информационных технологий"",
                ""Text"": ""Тест многоадресная ЛК"",
                ""CreationDate"": ""2023-05-12T09:45:10Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-4/4"",
                ""TotalSize"": 1074541,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""4a88b58f-d103-4ef4-80e7-14c2a03b8e96"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""7ba85181-5853-4af1-bdd9-49510a9965d4"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/6af90e02-b7dd-4b2f-b996-b00000a0b76d/files/4a88b58f-d103-4ef4-80e7-14c2a03b8e96/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""7242e621-76e2-4f30-99e1-52e9a38e110f"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 964425,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/6af90e02-b7dd-4b2f-b996-b00000a0b76d/files/7242e621-76e2-4f30-99e1-52e9a38e110f/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""7ba85181-5853-4af1-bdd9-49510a9965d4"",
                        ""Name"": ""Список рассылки.xlsx"",
                        ""Description"": ""193840655.xlsx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 79777,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/6af90e02-b7dd-4b2f-b996-b00000a0b76d/files/7ba85181-5853-4af1-bdd9-49510a9965d4/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""8a1f8e2e-d80a-44a8-9403-2d799d95e52a"",
                        ""Name"": ""ЭД_ХХХХ.pdf"",
                        ""Description"": ""193840653.pdf"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 23541,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/6af90e02-b7dd-4b2f-b996-b00000a0b76d/files/8a1f8e2e-d80a-44a8-9403-2d799d95e52a/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""fe8e8564-3d32-46aa-9c19-f4ce3a2cd6ec"",
                        ""Name"": ""ЭД_ХХХХ.pdf.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""8a1f8e2e-d80a-44a8-9403-2d799d95e52a"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/6af90e02-b7dd-4b2f-b996-b00000a0b76d/files/fe8e8564-3d32-46aa-9c19-f4ce3a2cd6ec/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""f9b172c2-335f-489c-8463-b00400a6495a"",
                ""CorrelationId"": null,
                ""GroupId"": ""4a7e7df2-1b22-4aac-918b-681574b8ac42"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-4/5 от 15/05/2023 (16) Письма Деп. информационных технологий"",
                ""Text"": ""Тест 1"",
                ""CreationDate"": ""2023-05-16T10:05:27Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-4/5"",
                ""TotalSize"": 1129314,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""242a7759-3a1a-4052-b26b-2656fc22e49c"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 964364,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/f9b172c2-335f-489c-8463-b00400a6495a/files/242a7759-3a1a-4052-b26b-2656fc22e49c/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""825b1894-e4b4-4b05-a9a5-32f966942ffb"",
                        ""Name"": ""ЭД_ХХХХ.pdf"",
                        ""Description"": ""193844928.pdf"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 78375,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/f9b172c2-335f-489c-8463-b00400a6495a/files/825b1894-e4b4-4b05-a9a5-32f966942ffb/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""94c50d8e-3395-4425-ba62-5fc64645156d"",
                        ""Name"": ""ЭД_ХХХХ.pdf.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""825b1894-e4b4-4b05-a9a5-32f966942ffb"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/f9b172c2-335f-489c-8463-b00400a6495a/files/94c50d8e-3395-4425-ba62-5fc64645156d/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""b415229c-f1ef-438a-9ba9-b187c7a0fda4"",
                        ""Name"": ""Список рассылки.xlsx"",
                        ""Description"": ""193844927.xlsx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 79777,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/f9b172c2-335f-489c-8463-b00400a6495a/files/b415229c-f1ef-438a-9ba9-b187c7a0fda4/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""eae8bae0-4fb0-4187-9c3e-ae014d6fca25"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""b415229c-f1ef-438a-9ba9-b187c7a0fda4"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/f9b172c2-335f-489c-8463-b00400a6495a/files/eae8bae0-4fb0-4187-9c3e-ae014d6fca25/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""a82da119-217e-426e-9802-b00400c1e0a4"",
                ""CorrelationId"": null,
                ""GroupId"": ""a4a96088-274c-47d8-934e-799202f1945a"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-4/6 от 15/05/2023 (16) Письма Деп. информационных технологий"",
                ""Text"": ""Тест 2"",
                ""CreationDate"": ""2023-05-16T11:45:54Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-4/6"",
                ""TotalSize"": 1129337,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""576906e1-e4a1-452a-93e8-4b497af8bdc3"",
                        ""Name"": ""ЭД_ХХХХ.pdf.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""5cf21685-d1c9-4b54-8a56-3d90b8c83bbd"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/a82da119-217e-426e-9802-b00400c1e0a4/files/576906e1-e4a1-452a-93e8-4b497af8bdc3/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""5cf21685-d1c9-4b54-8a56-3d90b8c83bbd"",
                        ""Name"": ""ЭД_ХХХХ.pdf"",
                        ""Description"": ""193844934.pdf"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 78375,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/a82da119-217e-426e-9802-b00400c1e0a4/files/5cf21685-d1c9-4b54-8a56-3d90b8c83bbd/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""95762e50-4469-4428-a7e1-4f19e22fa88c"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""f3052e85-fdcb-40ac-aba4-0f2c9b95177f"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/a82da119-217e-426e-9802-b00400c1e0a4/files/95762e50-4469-4428-a7e1-4f19e22fa88c/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""d9fd0c60-37e6-41ad-88c2-3be3cd09f992"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 964387,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/a82da119-217e-426e-9802-b00400c1e0a4/files/d9fd0c60-37e6-41ad-88c2-3be3cd09f992/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""f3052e85-fdcb-40ac-aba4-0f2c9b95177f"",
                        ""Name"": ""Список рассылки.xlsx"",
                        ""Description"": ""193844937.xlsx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 79777,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/a82da119-217e-426e-9802-b00400c1e0a4/files/f3052e85-fdcb-40ac-aba4-0f2c9b95177f/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""8678c3cd-10ff-4ef3-8573-b00400fcd165"",
                ""CorrelationId"": null,
                ""GroupId"": ""95fe6369-05ac-437f-b83b-fd118f5103d0"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-4/9 от 15/05/2023 (16) Письма Деп. информационных технологий"",
                ""Text"": ""Тест 5"",
                ""CreationDate"": ""2023-05-16T15:20:30Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-4/9"",
                ""TotalSize"": 1129337,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""81723aae-2c29-411c-90ae-c55ff13f7214"",
                        ""Name"": ""ЭД_ХХХХ.pdf"",
                        ""Description"": ""193844954.pdf"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 78375,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/8678c3cd-10ff-4ef3-8573-b00400fcd165/files/81723aae-2c29-411c-90ae-c55ff13f7214/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""886fc92b-fc82-4a43-bb3e-42607f746898"",
                        ""Name"": ""Список рассылки.xlsx"",
                        ""Description"": ""193844955.xlsx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 79777,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/8678c3cd-10ff-4ef3-8573-b00400fcd165/files/886fc92b-fc82-4a43-bb3e-42607f746898/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""a869ff82-2d26-4e37-a8d0-14ffe2a4339d"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""886fc92b-fc82-4a43-bb3e-42607f746898"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/8678c3cd-10ff-4ef3-8573-b00400fcd165/files/a869ff82-2d26-4e37-a8d0-14ffe2a4339d/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""e0e0c544-4936-4f65-be59-eb2a2283e573"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 964387,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/8678c3cd-10ff-4ef3-8573-b00400fcd165/files/e0e0c544-4936-4f65-be59-eb2a2283e573/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""ef20bd8e-121b-4020-9286-e1888c7c9d75"",
                        ""Name"": ""ЭД_ХХХХ.pdf.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""81723aae-2c29-411c-90ae-c55ff13f7214"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/8678c3cd-10ff-4ef3-8573-b00400fcd165/files/ef20bd8e-121b-4020-9286-e1888c7c9d75/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""eaf69f0d-ccf3-4f02-9f8c-b0040118423b"",
                ""CorrelationId"": null,
                ""GroupId"": ""e20d53c7-ab58-4c61-a64c-e6dc147ada26"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-4/8 от 15/05/2023 (16) Письма Деп. информационных технологий"",
                ""Text"": ""Тест 4"",
                ""CreationDate"": ""2023-05-16T17:00:24Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-4/8"",
                ""TotalSize"": 1129337,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""0b4ec247-93f9-438e-8aeb-6678d22a6ed2"",
                        ""Name"": ""ЭД_ХХХХ.pdf.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""1ef67999-3c79-4721-9201-a488255c228b"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/eaf69f0d-ccf3-4f02-9f8c-b0040118423b/files/0b4ec247-93f9-438e-8aeb-6678d22a6ed2/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""1ef67999-3c79-4721-9201-a488255c228b"",
                        ""Name"": ""ЭД_ХХХХ.pdf"",
                        ""Description"": ""193844948.pdf"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 78375,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/eaf69f0d-ccf3-4f02-9f8c-b0040118423b/files/1ef67999-3c79-4721-9201-a488255c228b/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""5211da10-0ef1-4e40-8e9e-1da9bc80204c"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 964387,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/eaf69f0d-ccf3-4f02-9f8c-b0040118423b/files/5211da10-0ef1-4e40-8e9e-1da9bc80204c/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""d13ade89-fbdf-47aa-894b-c6ef570e4090"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""dccc5796-121b-4914-b3db-f57c5bcad7e0"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/eaf69f0d-ccf3-4f02-9f8c-b0040118423b/files/d13ade89-fbdf-47aa-894b-c6ef570e4090/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""dccc5796-121b-4914-b3db-f57c5bcad7e0"",
                        ""Name"": ""Список рассылки.xlsx"",
                        ""Description"": ""193844949.xlsx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 79777,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/eaf69f0d-ccf3-4f02-9f8c-b0040118423b/files/dccc5796-121b-4914-b3db-f57c5bcad7e0/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""9806687b-806f-4166-a64e-b00400dd82b4"",
                ""CorrelationId"": null,
                ""GroupId"": ""78d0547b-3035-4855-b54a-f3eb2f3bab3b"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-4/7 от 15/05/2023 (16) Письма Деп. информационных технологий"",
                ""Text"": ""Тест 3"",
                ""CreationDate"": ""2023-05-16T19:09:16Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-4/7"",
                ""TotalSize"": 1129337,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""c30e9a4d-40bc-4df3-86b2-d7d423b03cba"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""c7e0242d-678d-4605-8a50-08a43e49654e"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/9806687b-806f-4166-a64e-b00400dd82b4/files/c30e9a4d-40bc-4df3-86b2-d7d423b03cba/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""c7e0242d-678d-4605-8a50-08a43e49654e"",
                        ""Name"": ""Список рассылки.xlsx"",
                        ""Description"": ""193844941.xlsx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 79777,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/9806687b-806f-4166-a64e-b00400dd82b4/files/c7e0242d-678d-4605-8a50-08a43e49654e/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""d0b8605a-e4ce-4aab-b84b-92a4542fab11"",
                        ""Name"": ""ЭД_ХХХХ.pdf"",
                        ""Description"": ""193844942.pdf"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 78375,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/9806687b-806f-4166-a64e-b00400dd82b4/files/d0b8605a-e4ce-4aab-b84b-92a4542fab11/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""e7f218c5-83b9-4425-9d1c-b7d6442a0a06"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 964387,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/9806687b-806f-4166-a64e-b00400dd82b4/files/e7f218c5-83b9-4425-9d1c-b7d6442a0a06/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""f8613d9c-679a-4a50-b847-adb270f04048"",
                        ""Name"": ""ЭД_ХХХХ.pdf.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""d0b8605a-e4ce-4aab-b84b-92a4542fab11"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/9806687b-806f-4166-a64e-b00400dd82b4/files/f8613d9c-679a-4a50-b847-adb270f04048/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""98e1c63f-8289-4fb2-80c8-b11d00dd4729"",
                ""CorrelationId"": null,
                ""GroupId"": ""9cfce80c-794b-4ffe-9634-09c7387741c3"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-2/7 от 21/02/2024 (16) Письма Деп. информационных технологий"",
                ""Text"": ""Тест 3 - массовая - 1381 адресат"",
                ""CreationDate"": ""2024-02-21T13:25:40Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-2/7"",
                ""TotalSize"": 1137280,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""02568341-7e35-4dc0-8ef8-64a57fe094d1"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 972330,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/98e1c63f-8289-4fb2-80c8-b11d00dd4729/files/02568341-7e35-4dc0-8ef8-64a57fe094d1/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""3e4520a4-f5ab-420f-bd6d-10cbde6f0918"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""d8a47691-1e0f-4474-9bad-745f1ee3050b"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/98e1c63f-8289-4fb2-80c8-b11d00dd4729/files/3e4520a4-f5ab-420f-bd6d-10cbde6f0918/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""4a8b00aa-7929-404b-945f-5d0ef0d60f51"",
                        ""Name"": ""ЭД_ХХХХ.pdf.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""b2dea616-257d-40bd-a774-34a1dcb9b6af"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/98e1c63f-8289-4fb2-80c8-b11d00dd4729/files/4a8b00aa-7929-404b-945f-5d0ef0d60f51/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""b2dea616-257d-40bd-a774-34a1dcb9b6af"",
                        ""Name"": ""ЭД_ХХХХ.pdf"",
                        ""Description"": ""193948725.pdf"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 78375,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/98e1c63f-8289-4fb2-80c8-b11d00dd4729/files/b2dea616-257d-40bd-a774-34a1dcb9b6af/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""d8a47691-1e0f-4474-9bad-745f1ee3050b"",
                        ""Name"": ""Список рассылки.xlsx"",
                        ""Description"": ""193949215.xlsx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 79777,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/98e1c63f-8289-4fb2-80c8-b11d00dd4729/files/d8a47691-1e0f-4474-9bad-745f1ee3050b/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""c85fa63b-ecdf-4977-ac16-b13800d7f44c"",
                ""CorrelationId"": null,
                ""GroupId"": ""e0db963c-d53b-469d-af2c-557b3af459c5"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-2/14 от 19/03/2024 (16) Письма Деп. информационных технологий"",
                ""Text"": ""Тест 3 - массовая - 1381 адресат"",
                ""CreationDate"": ""2024-03-19T13:06:17Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-2/14"",
                ""TotalSize"": 1102051,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""06477553-1c71-4973-a7ee-93033b64ada6"",
                        ""Name"": ""ЭД_Письмо.docx"",
                        ""Description"": ""193964856.docx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 58002,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/c85fa63b-ecdf-4977-ac16-b13800d7f44c/files/06477553-1c71-4973-a7ee-93033b64ada6/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""689193c7-695e-4736-b2f3-d1ab6ca5d2d7"",
                        ""Name"": ""Список рассылки.xlsx"",
                        ""Description"": ""193962064.xlsx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 79777,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/c85fa63b-ecdf-4977-ac16-b13800d7f44c/files/689193c7-695e-4736-b2f3-d1ab6ca5d2d7/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""7264e33b-287f-4b5b-b884-11543a81ae84"",
                        ""Name"": ""ЭД_Письмо.docx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""06477553-1c71-4973-a7ee-93033b64ada6"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/c85fa63b-ecdf-4977-ac16-b13800d7f44c/files/7264e33b-287f-4b5b-b884-11543a81ae84/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""dba911c7-c7ad-4388-a83d-87ca1f4d18a6"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""689193c7-695e-4736-b2f3-d1ab6ca5d2d7"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/c85fa63b-ecdf-4977-ac16-b13800d7f44c/files/dba911c7-c7ad-4388-a83d-87ca1f4d18a6/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""efe6d475-5805-461f-bf99-01eb5b665160"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 957474,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/c85fa63b-ecdf-4977-ac16-b13800d7f44c/files/efe6d475-5805-461f-bf99-01eb5b665160/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""73d4c547-2c4f-4a17-ae7e-b14100d9d5f7"",
                ""CorrelationId"": null,
                ""GroupId"": ""a8645c25-a14f-4d62-b627-6af87cdbd6ae"",
                ""Type"": ""inbox"",
                ""Title"": ""№ 16-2-4-2/17 от 28/03/2024 (16) Письма Деп. информационных технологий"",
                ""Text"": ""3 - 1381 адресатов"",
                ""CreationDate"": ""2024-03-28T13:13:08Z"",
                ""UpdatedDate"": null,
                ""Status"": ""read"",
                ""TaskName"": ""Zadacha_3-1"",
                ""RegNumber"": ""16-2-4-2/17"",
                ""TotalSize"": 1102027,
                ""Sender"": null,
                ""Files"": [
                    {
                        ""Id"": ""01a5d24b-dab2-402e-8c5f-604024d897ba"",
                        ""Name"": ""ЭД_Письмо.docx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""0e8a17c8-edb9-465b-90e4-fea93eb18f4f"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/73d4c547-2c4f-4a17-ae7e-b14100d9d5f7/files/01a5d24b-dab2-402e-8c5f-604024d897ba/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""0564abcb-6a6f-4bed-8d4d-7e4b1cdbcf53"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""3c7861de-e06d-4444-9cba-35e6bb680e74"",
                        ""Size"": 3399,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/73d4c547-2c4f-4a17-ae7e-b14100d9d5f7/files/0564abcb-6a6f-4bed-8d4d-7e4b1cdbcf53/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""0e8a17c8-edb9-465b-90e4-fea93eb18f4f"",
                        ""Name"": ""ЭД_Письмо.docx"",
                        ""Description"": ""193968446.docx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 58002,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/73d4c547-2c4f-4a17-ae7e-b14100d9d5f7/files/0e8a17c8-edb9-465b-90e4-fea93eb18f4f/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""3c7861de-e06d-4444-9cba-35e6bb680e74"",
                        ""Name"": ""Список рассылки.xlsx"",
                        ""Description"": ""193968447.xlsx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 79777,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/73d4c547-2c4f-4a17-ae7e-b14100d9d5f7/files/3c7861de-e06d-4444-9cba-35e6bb680e74/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""9649a8f8-345e-4bc9-9afc-3720233d5ed6"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 957450,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/73d4c547-2c4f-4a17-ae7e-b14100d9d5f7/files/9649a8f8-345e-4bc9-9afc-3720233d5ed6/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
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
                            }
                        ]
                    },
                    {
                        ""Id"": ""6f8268d4-ee1c-465e-a94d-097c078193a2"",
                        ""Name"": ""passport.xml"",
                        ""Description"": ""Паспорт РК"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 957431,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/2bffdbbf-adb8-4b74-b406-b15700d3af69/files/6f8268d4-ee1c-465e-a94d-097c078193a2/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""77ea44cd-561f-4133-8430-6177f7ee80d2"",
                        ""Name"": ""Список рассылки.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""e6bcf038-59bb-43b5-8110-9d50f67f7e1c"",
                        ""Size"": 3449,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/2bffdbbf-adb8-4b74-b406-b15700d3af69/files/77ea44cd-561f-4133-8430-6177f7ee80d2/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""8fe4d839-ebd9-4907-a817-8f9caa5ccecc"",
                        ""Name"": ""ЭД_Письмо.docx"",
                        ""Description"": ""193978956.docx"",
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 58002,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/2bffdbbf-adb8-4b74-b406-b15700d3af69/files/8fe4d839-ebd9-4907-a817-8f9caa5ccecc/download""
                            }
                        ]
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
                            }
                        ]
                    }
                ],
                ""Receipts"": []
            },
            {
                ""Id"": ""378a7f5c-f06d-4027-870d-b2f900af962a"",
                ""CorrelationId"": null,
                ""GroupId"": null,
                ""Type"": ""outbox"",
                ""Title"": ""Ответ на электронное сообщение из системы Банка России"",
                ""Text"": """",
                ""CreationDate"": ""2025-06-11T10:39:17Z"",
                ""UpdatedDate"": ""2025-06-11T10:39:27Z"",
                ""Status"": ""error"",
                ""TaskName"": ""Zadacha_85"",
                ""RegNumber"": null,
                ""TotalSize"": 42283,
                ""Sender"": {
                    ""Inn"": ""7700000001"",
                    ""Ogrn"": ""1027700000001"",
                    ""Bik"": ""БИК"",
                    ""RegNum"": ""RegNum"",
                    ""DivisionCode"": ""DivisionCode""
                },
                ""Files"": [
                    {
                        ""Id"": ""1c4a5b97-8914-441b-baf1-b2f900af96b2"",
                        ""Name"": ""form.xml"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 529,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/files/1c4a5b97-8914-441b-baf1-b2f900af96b2/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""2af2856f-40c6-4f9e-a537-b2f900af96b2"",
                        ""Name"": ""Пример_стандартизированного_файла_номенклатуры_дел.xlsx"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 36520,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/files/2af2856f-40c6-4f9e-a537-b2f900af96b2/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""abf1039b-9182-4afd-a41f-b2f900af96b2"",
                        ""Name"": ""Пример_стандартизированного_файла_номенклатуры_дел.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""2af2856f-40c6-4f9e-a537-b2f900af96b2"",
                        ""Size"": 5234,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/files/abf1039b-9182-4afd-a41f-b2f900af96b2/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": [
                    {
                        ""Id"": ""6c98e252-9ce1-47c8-8747-b2f900af99c7"",
                        ""ReceiveTime"": ""2025-06-11T10:39:20Z"",
                        ""StatusTime"": ""2025-06-11T10:39:20Z"",
                        ""Status"": ""sent"",
                        ""Message"": null,
                        ""Files"": []
                    },
                    {
                        ""Id"": ""2fd86eb4-6b67-46b9-80cb-b2f900afa1ba"",
                        ""ReceiveTime"": ""2025-06-11T10:39:27Z"",
                        ""StatusTime"": ""2025-06-11T10:39:24Z"",
                        ""Status"": ""error"",
                        ""Message"": ""Полученный ИК не соответствует ни одному допустимому варианту.\nПолучено: SerializedWebForm, FromPortalInfo, Sign, Document.\nДопустимые варианты:\n- Comment, FromPortalInfo, POASearchInfoList, PowerOfAttorney, Sign, Document"",
                        ""Files"": [
                            {
                                ""Id"": ""21351057-648c-45bf-81ef-fcd656ae787a"",
                                ""Name"": ""ESODReceipt.xml.sig"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": ""d09c8e9c-b6d6-4cbe-8060-2707db97fe4f"",
                                ""Size"": 7822,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/21351057-648c-45bf-81ef-fcd656ae787a/download""
                                    }
                                ]
                            },
                            {
                                ""Id"": ""3de8957f-ed4f-4e09-9f05-c16e80c8a2db"",
                                ""Name"": ""Protocol.html.sig"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": ""5fc5175e-f9d0-4025-98e8-411d195d80b0"",
                                ""Size"": 7821,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/3de8957f-ed4f-4e09-9f05-c16e80c8a2db/download""
                                    }
                                ]
                            },
                            {
                                ""Id"": ""d09c8e9c-b6d6-4cbe-8060-2707db97fe4f"",
                                ""Name"": ""ESODReceipt.xml"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": null,
                                ""Size"": 1304,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/d09c8e9c-b6d6-4cbe-8060-2707db97fe4f/download""
                                    }
                                ]
                            },
                            {
                                ""Id"": ""e6a7a371-997f-4eaa-b8ed-33d59a088ecc"",
                                ""Name"": ""status.xml.sig"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": ""654c4545-bd6d-4cf0-9841-fa9b511d438d"",
                                ""Size"": 7822,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/e6a7a371-997f-4eaa-b8ed-33d59a088ecc/download""
                                    }
                                ]
                            },
                            {
                                ""Id"": ""5fc5175e-f9d0-4025-98e8-411d195d80b0"",
                                ""Name"": ""Protocol.html"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": null,
                                ""Size"": 1745,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/5fc5175e-f9d0-4025-98e8-411d195d80b0/download""
                                    }
                                ]
                            },
                            {
                                ""Id"": ""654c4545-bd6d-4cf0-9841-fa9b511d438d"",
                                ""Name"": ""status.xml"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": null,
                                ""Size"": 650,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/654c4545-bd6d-4cf0-9841-fa9b511d438d/download""
                                    }
                                ]
                            }
                        ]
                    }
                ]
            }
        ]";

        /// <summary>
        /// A one-element JSON array holding the same outgoing message as the last entry of the full
        /// list, with the same Id, files and receipts. It differs only in the Sender object, where
        /// Bik, RegNum and DivisionCode are null here but strings there, so a parser can be checked
        /// against both shapes. The message has two receipts, "sent" and then "error", and the
        /// message Status is "error" like the later one. Its TotalSize of 42283 is 529 + 36520 +
        /// 5234 over the three message files; receipt files are not counted. The "\n" in Message
        /// stays as backslash-n text, which a JSON reader turns into line breaks.
        /// </summary>
        private const string lastMessage = @" [
            {
                ""Id"": ""378a7f5c-f06d-4027-870d-b2f900af962a"",
                ""CorrelationId"": null,
                ""GroupId"": null,
                ""Type"": ""outbox"",
                ""Title"": ""Ответ на электронное сообщение из системы Банка России"",
                ""Text"": """",
                ""CreationDate"": ""2025-06-11T10:39:17Z"",
                ""UpdatedDate"": ""2025-06-11T10:39:27Z"",
                ""Status"": ""error"",
                ""TaskName"": ""Zadacha_85"",
                ""RegNumber"": null,
                ""TotalSize"": 42283,
                ""Sender"": {
                    ""Inn"": ""7700000001"",
                    ""Ogrn"": ""1027700000001"",
                    ""Bik"": null,
                    ""RegNum"": null,
                    ""DivisionCode"": null
                },
                ""Files"": [
                    {
                        ""Id"": ""1c4a5b97-8914-441b-baf1-b2f900af96b2"",
                        ""Name"": ""form.xml"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 529,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/files/1c4a5b97-8914-441b-baf1-b2f900af96b2/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""2af2856f-40c6-4f9e-a537-b2f900af96b2"",
                        ""Name"": ""Пример_стандартизированного_файла_номенклатуры_дел.xlsx"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": null,
                        ""Size"": 36520,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/files/2af2856f-40c6-4f9e-a537-b2f900af96b2/download""
                            }
                        ]
                    },
                    {
                        ""Id"": ""abf1039b-9182-4afd-a41f-b2f900af96b2"",
                        ""Name"": ""Пример_стандартизированного_файла_номенклатуры_дел.xlsx.sig"",
                        ""Description"": null,
                        ""Encrypted"": false,
                        ""SignedFile"": ""2af2856f-40c6-4f9e-a537-b2f900af96b2"",
                        ""Size"": 5234,
                        ""RepositoryInfo"": [
                            {
                                ""RepositoryType"": ""http"",
                                ""Host"": ""https://portal5test.cbr.ru"",
                                ""Port"": 443,
                                ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/files/abf1039b-9182-4afd-a41f-b2f900af96b2/download""
                            }
                        ]
                    }
                ],
                ""Receipts"": [
                    {
                        ""Id"": ""6c98e252-9ce1-47c8-8747-b2f900af99c7"",
                        ""ReceiveTime"": ""2025-06-11T10:39:20Z"",
                        ""StatusTime"": ""2025-06-11T10:39:20Z"",
                        ""Status"": ""sent"",
                        ""Message"": null,
                        ""Files"": []
                    },
                    {
                        ""Id"": ""2fd86eb4-6b67-46b9-80cb-b2f900afa1ba"",
                        ""ReceiveTime"": ""2025-06-11T10:39:27Z"",
                        ""StatusTime"": ""2025-06-11T10:39:24Z"",
                        ""Status"": ""error"",
                        ""Message"": ""Полученный ИК не соответствует ни одному допустимому варианту.\nПолучено: SerializedWebForm, FromPortalInfo, Sign, Document.\nДопустимые варианты:\n- Comment, FromPortalInfo, POASearchInfoList, PowerOfAttorney, Sign, Document"",
                        ""Files"": [
                            {
                                ""Id"": ""21351057-648c-45bf-81ef-fcd656ae787a"",
                                ""Name"": ""ESODReceipt.xml.sig"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": ""d09c8e9c-b6d6-4cbe-8060-2707db97fe4f"",
                                ""Size"": 7822,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/21351057-648c-45bf-81ef-fcd656ae787a/download""
                                    }
                                ]
                            },
                            {
                                ""Id"": ""3de8957f-ed4f-4e09-9f05-c16e80c8a2db"",
                                ""Name"": ""Protocol.html.sig"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": ""5fc5175e-f9d0-4025-98e8-411d195d80b0"",
                                ""Size"": 7821,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/3de8957f-ed4f-4e09-9f05-c16e80c8a2db/download""
                                    }
                                ]
                            },
                            {
                                ""Id"": ""d09c8e9c-b6d6-4cbe-8060-2707db97fe4f"",
                                ""Name"": ""ESODReceipt.xml"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": null,
                                ""Size"": 1304,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/d09c8e9c-b6d6-4cbe-8060-2707db97fe4f/download""
                                    }
                                ]
                            },
                            {
                                ""Id"": ""e6a7a371-997f-4eaa-b8ed-33d59a088ecc"",
                                ""Name"": ""status.xml.sig"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": ""654c4545-bd6d-4cf0-9841-fa9b511d438d"",
                                ""Size"": 7822,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/e6a7a371-997f-4eaa-b8ed-33d59a088ecc/download""
                                    }
                                ]
                            },
                            {
                                ""Id"": ""5fc5175e-f9d0-4025-98e8-411d195d80b0"",
                                ""Name"": ""Protocol.html"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": null,
                                ""Size"": 1745,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/5fc5175e-f9d0-4025-98e8-411d195d80b0/download""
                                    }
                                ]
                            },
                            {
                                ""Id"": ""654c4545-bd6d-4cf0-9841-fa9b511d438d"",
                                ""Name"": ""status.xml"",
                                ""Description"": null,
                                ""Encrypted"": false,
                                ""SignedFile"": null,
                                ""Size"": 650,
                                ""RepositoryInfo"": [
                                    {
                                        ""RepositoryType"": ""http"",
                                        ""Host"": ""https://portal5test.cbr.ru"",
                                        ""Port"": 443,
                                        ""Path"": ""back/rapi2/messages/378a7f5c-f06d-4027-870d-b2f900af962a/receipts/2fd86eb4-6b67-46b9-80cb-b2f900afa1ba/files/654c4545-bd6d-4cf0-9841-fa9b511d438d/download""
                                    }
                                ]
                            }
                        ]
                    }
                ]
            }
        ] ";

        /// <summary>
        /// Returns the full message list as UTF-8 bytes, for code that expects the portal's
        /// response body as a raw byte sequence. The returned array has no byte-order mark, so a
        /// reader that detects encoding from a BOM falls back to its own default; UTF-8 readers
        /// handle that. Cyrillic letters take two bytes each in UTF-8, so the array is longer than
        /// the character count of the string. For example, the six letters of a Cyrillic file name
        /// such as "Письмо" become 12 bytes.
        /// </summary>
        public static byte[] AllMessages2BytesUTF8()
        {
            // GetBytes allocates a new array on each call, so a caller may change or keep the
            // result without affecting later calls or other callers.
            return System.Text.Encoding.UTF8.GetBytes(messages);
        }

        /// <summary>
        /// Returns the single-message array as UTF-8 bytes. Use it where a code path needs one
        /// message instead of the whole list, for example to test handling of an outgoing message
        /// with receipts and signed receipt files. The leading and trailing spaces around the array
        /// are kept in the bytes and are valid JSON whitespace, so a strict parser still accepts
        /// the input. The output has no byte-order mark, in the same way as the full-list method.
        /// </summary>
        public static byte[] LastMessage2BytesUTF8()
        {
            // Each call encodes the constant again and returns a separate array. Repeated calls
            // cost one pass over about two hundred lines of text, which is small for test use.
            return System.Text.Encoding.UTF8.GetBytes(lastMessage);
        }

        /// <summary>
        /// Returns the full message list encoded with Windows code page 1251, for code that reads
        /// single-byte Cyrillic text. Each Cyrillic letter becomes one byte, so "Письмо" is 6 bytes
        /// here against 12 in UTF-8, and the two arrays for the same constant differ in length.
        /// Reading these bytes as UTF-8 gives garbled text and replacement characters, so the
        /// decoder must use the same code page.
        /// </summary>
        public static byte[] Messages2Bytes1251()
        {
            // GetEncoding with a numeric code page uses the replacement fallback by default, so
            // any character missing from code page 1251 becomes a question mark. On .NET Core and
            // later this call throws unless a code-pages encoding provider has been registered
            // first. The .NET Framework has code page 1251 built in.
            return System.Text.Encoding.GetEncoding(1251).GetBytes(messages);
        }
    }
}

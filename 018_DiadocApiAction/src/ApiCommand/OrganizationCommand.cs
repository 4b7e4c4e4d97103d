/*
 * Wraps Diadoc API queries for organizations, departments, counteragents and boxes, each going
 * through DiadocInstance.CurrentApi.Api, most with AuthToken. Every method catches exceptions in a
 * try block and passes them to _logger.Error. Depending on the method, the caller then gets null,
 * an empty list or whatever was collected before the failure. The counteragent methods page
 * through results by index key while showing a wait cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Departments;
using System.Windows.Forms;

namespace DiadocApiAction.ApiCommand
{
    /// <summary>
    /// Команды для работы с Org
    /// </summary>
    public class OrganizationCommand : ApiCommand
    {
        /// <summary>
        /// Получить список организаций
        /// </summary>
        /// <returns></returns>
        public OrganizationList GetMyOrganizations()
        {
            try
            {
                Task<OrganizationList> result = DiadocInstance.CurrentApi.Api.GetMyOrganizationsAsync(AuthToken, true);
                new ServiceCommand().GetDocumentsType(result.Result.Organizations.FirstOrDefault().Boxes.First().BoxId);
                return result.Result;
            }
            catch (Exception e)
            {
                _logger.Error(e, "GetMyOrganizations");
                var ee = new ApiErrorEventArgs();
                ee.Message = e.Message;
                // On failure the caller gets an empty OrganizationList rather than null.
                return new OrganizationList();
            }
        }

        /// <summary>
        /// Получить организацию по ИНН\КПП
        /// </summary>
        /// <param name="inn">ИНН</param>
        /// <param name="kpp">КПП</param>
        /// <returns></returns>
        public Organization GetOrganizationsByInnKpp(string inn, string kpp)
        {
            try
            {
                // No AuthToken is passed for this lookup, and a failed lookup yields null.
                return DiadocInstance.CurrentApi.Api.GetOrganizationByInnKppAsync(inn, kpp).Result;
            }
            catch (Exception e)
            {
                _logger.Error(e, "GetOrganizationsByInnKpp");
                return null;
            }
        }
        
        /// <summary>
        /// Получить список организаций
        /// </summary>
        /// <param name="boxes">Массив идентификаторов абонентский ящиков</param>
        /// <returns></returns>
        public List<Organization> GetOrganizationsByBoxId(string[] boxes)
        {
            // Each box is looked up in its own try block, so a failing box is logged under its id
            // and skipped while the others continue. The result can be shorter than boxes, and its
            // positions need not match the input.
            List<Organization> result = new List<Organization>();
            foreach (var item in boxes)
            {
                try
                {
                    var org = DiadocInstance.CurrentApi.Api.GetOrganizationByBoxId(item);
                    result.Add(org);
                }
                catch (Exception e)
                {
                    _logger.Error(e, item);
                }
            }
            return result;
        }

        /// <summary>
        /// Получить список подразделений по BoxId
        /// </summary>
        /// <param name="boxId"></param>
        /// <returns></returns>
        public List<Department> GetDepartments(string boxId)
        {
            try
            {
                Departments departments = DiadocInstance.CurrentApi.Api.GetDepartments(AuthToken, boxId);
                // Returns null on failure, so callers must tell null apart from an empty
                // department list.
                return departments.Departments;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Gathers every counteragent of the box with the IsMyCounteragent filter by paging, and
        /// returns whatever was collected even if a later page fails.
        /// </summary>
        public CounteragentList GetCounteragentListV3(string boxId)
        {
            var counteragentsFull = new CounteragentList();
            try
            {
                var cur = Cursor.Current;
                // The wait cursor covers the whole paging loop, and the previous cursor is put
                // back after the last page.
                Cursor.Current = Cursors.WaitCursor;
                // An empty key asks for the first page, and each later call passes the IndexKey of
                // the last counteragent received. For example, pages of 100, 40 and 0 items take
                // three calls and yield 140 entries.
                var indexKey = string.Empty;
                while (true)
                {
                    var partialResult = DiadocInstance.CurrentApi.Api.GetCounteragentsV3(AuthToken, boxId, "IsMyCounteragent", indexKey);
                    if (partialResult.Counteragents.Count == 0)
                        break;
                    counteragentsFull.Counteragents.AddRange(partialResult.Counteragents);
                    // TotalCount is overwritten on every page, so it keeps the value from the last
                    // non-empty page.
                    counteragentsFull.TotalCount = partialResult.TotalCount;
                    indexKey = partialResult.Counteragents.LastOrDefault().IndexKey;
                }
                Cursor.Current = cur;
            }
            catch (Exception e)
            {

                // The logged text depends on whether the exception message mentions
                // DiadocApi.PaymentRequired. One text asks for Diadoc API payment, and the other
                // asks the user to check the organization settings tied to the certificate.
                var message = e.Message.Contains(@"DiadocApi.PaymentRequired") ?
                    "Производится запрос на получение списка контрагентов.\nДоступ запрещен. Необходима оплата Диадок.API."
                    : "Ошибка при получении списка контрагентов.\nНеобходимо проверить в системе Диадок настройки связанной с этим сертификатом организации.";

                _logger.Error(e, message);
            }
            return counteragentsFull;
        }

        /// <summary>
        /// Uses the same paging loop as GetCounteragentListV3, but sends orgId in the box id
        /// position and logs failures without a chosen message.
        /// </summary>
        [Obsolete]
        public CounteragentList GetCounteragentList(string orgId)
        {
            var counteragentsFull = new CounteragentList();
            try
            {
                var cur = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                var indexKey = string.Empty;
                while (true)
                {
                    var partialResult = DiadocInstance.CurrentApi.Api.GetCounteragentsV3(AuthToken, orgId, "IsMyCounteragent", indexKey);
                    if (partialResult.Counteragents.Count == 0)
                        break;
                    counteragentsFull.Counteragents.AddRange(partialResult.Counteragents);
                    counteragentsFull.TotalCount = partialResult.TotalCount;
                    indexKey = partialResult.Counteragents.LastOrDefault().IndexKey;
                }
                Cursor.Current = cur;
            }
            catch (Exception e)
            {
                e.Message.Contains(@"DiadocApi.PaymentRequired");
                _logger.Error(e);
            }
            return counteragentsFull;
        }

        /// <summary>
        /// Fetches counterBoxId as a counteragent seen from myBoxId, and returns null on failure.
        /// </summary>
        public Counteragent GetCounteragentV3(string myBoxId, string counterBoxId)
        {
            try
            {
                var counteragent = DiadocInstance.CurrentApi.Api.GetCounteragentV3(AuthToken, myBoxId, counterBoxId);
                return counteragent;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Reads box details without AuthToken, and returns null on failure.
        /// </summary>
        public Box GetBox(string boxId)
        {
            try
            {
                var box = DiadocInstance.CurrentApi.Api.GetBox(boxId);
                return box;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return null;
            }
        }
    }
}

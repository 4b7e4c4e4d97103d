/*
 * Declares a cache contract for looking up subjects by INN and KPP and packet lists by
 * organisation, count id, year and quarter, with methods that refresh the subjects and clear each
 * cache or all of them.
 */
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Subject;
using System.Collections.Generic;

namespace QuasaNex.Interface
{
    public interface IDbCacheService
    {
        void RefreshSbisSubjects();
        void ClearSbisCache();
        SbisSubjectRow GetSbisSubject(string inn, string kpp);
        List<DiadocPacketInfo> GetListDiadocPacketsId(int orgId, int countId, int year, int quarter);
        void ClearDiadocPacketCache();
        void ClearAllCache();
    }
}

/*
 * Stores, updates, deletes and reads SetScheme rows, whose Scheme column holds an XML document
 * listing attached documents as File elements with numeric values. Writes map a SchemeOne onto the
 * row and cast the state enum to a byte. Reads map back, turn a null MasterId into 0 and resolve
 * the master's display name through SubjectFactory. The instance readers filter by the SchemeView
 * organization permission of the current security context, while the static readers return rows
 * unfiltered. Each method opens and disposes its own context, so no state is shared between calls.
 */
using NLog;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Scheme;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace RalleRo.Data.Factories.FactSchemes
{
    public class SchemeFactory : DbFactory
    {
        /// <summary>
        /// Returns the key of the new row, read from the entity after SaveChanges has stored it.
        /// </summary>
        public int SetScheme(SchemeOne scheme)
        {
            using (var db = DbContextBuilder.Build())
            {
                var newSetScheme = new RalleRo.Data.SetScheme
                {
                    MasterId = scheme.MasterId,
                    Name = scheme.Name,
                    Note = scheme.Note,
                    Scheme = scheme.XmlScheme,
                    LastDate = scheme.SetSchemeDate,
                    ParentId = scheme.ParentId,
                    SetShemeState = (byte)scheme.SetShemeState
                };
                db.SetScheme.Add(newSetScheme);
                db.SaveChanges();
                return newSetScheme.Id;
            }
        }

        public bool UpdateScheme(SchemeOne scheme)
        {
            using (var db = DbContextBuilder.Build())
            {
                // The row with scheme.Id must exist: a missing row leaves setScheme null and the
                // next assignment throws. The result is true only when the save reports at least
                // one changed row.
                var setScheme = db.SetScheme.FirstOrDefault(f => f.Id == scheme.Id);
                setScheme.MasterId = scheme.MasterId;
                setScheme.Name = scheme.Name;
                setScheme.Note = scheme.Note;
                setScheme.Scheme = scheme.XmlScheme;
                setScheme.LastDate = scheme.SetSchemeDate;
                setScheme.SetShemeState = (byte)scheme.SetShemeState;
                setScheme.ParentId = scheme.ParentId;
                return db.SaveChanges() > 0;
            }
        }

        public bool RemoveScheme(int schemeId)
        {
            using (var db = DbContextBuilder.Build())
            {
                // Returns true when the save reports the row as deleted.
                var setScheme = db.SetScheme.FirstOrDefault(f => f.Id == schemeId);
                db.SetScheme.Remove(setScheme);
                return db.SaveChanges() > 0;
            }
        }

        public SchemeCollection GetSetScheme()
        {
            var lst = new SchemeCollection();
            using (var db = DbContextBuilder.Build())
            {
                // All rows are loaded and filtered in memory, because the permission check runs
                // per row against the current security context rather than in the query.
                var scheme = db.SetScheme.Select(s => s).ToList();
                foreach (var sc in scheme)
                {
                    // A null MasterId is checked as organization 0, so such a scheme is listed
                    // only if the permission holds for 0.
                    if (!SecContext.Obj.IsGrantForOrg(QuasaNex.Domain.Items.Security.Perm.Enums.OrgPermissions.SchemeView,
                            sc.MasterId ?? 0)) continue;
                    // Each scheme's XML is parsed here only to fill DocCount; XML that fails to
                    // parse is logged by the helper and gives a count of 0.
                    var schemeXmlHelper = new SchemeXmlHelper(sc.Scheme);
                    // Unlike the other readers, this one keeps the master name without
                    // TrimOrgPrefix.
                    lst.Add(new SchemeOne
                    {
                        Id = sc.Id,
                        MasterId = sc.MasterId ?? 0,
                        MasterName = new SubjectFactory().SubjectInfo(sc.MasterId ?? 0),
                        Name = sc.Name,
                        Note = sc.Note,
                        XmlScheme = sc.Scheme,
                        SetSchemeDate = sc.LastDate,
                        ParentId = sc.ParentId,
                        SetShemeState = (SetShemeStateEnum)sc.SetShemeState,
                        DocCount = schemeXmlHelper.GetDocumentCount()
                    });
                }
            }
            return lst;
        }

        /// <summary>
        /// Returns null when no row has that id; DocCount is left unfilled.
        /// </summary>
        public static SchemeOne FetchSchemeOneOrNull(long schemeId)
        {
            var retValue = default(SchemeOne);
            using (var db = DbContextBuilder.Build())
            {
                var scheme = db.SetScheme.FirstOrDefault(s => schemeId == s.Id);
                if (scheme != null)
                {
                    retValue = new SchemeOne
                    {
                        Id = scheme.Id,
                        MasterId = scheme.MasterId ?? 0,
                        MasterName = new SubjectFactory().SubjectInfo(scheme.MasterId ?? 0).TrimOrgPrefix(),
                        Name = scheme.Name,
                        Note = scheme.Note,
                        XmlScheme = scheme.Scheme,
                        SetSchemeDate = scheme.LastDate,
                        ParentId = scheme.ParentId,
                        SetShemeState = (SetShemeStateEnum)scheme.SetShemeState
                    };
                }
            }
            return retValue;
        }

        public static SchemeCollection FetchShortSchemeData(SchemeCriteria criteria)
        {
            var lst = new SchemeCollection();
            using (var db = DbContextBuilder.Build())
            {
                // MasterId 0 with SchemeId 0 returns every row, SchemeId 0 with MasterId 5 returns
                // the rows of master 5, and MasterId 0 with SchemeId 7 returns row 7. When both
                // ids are nonzero, no branch matches and the list is empty. Only the three columns
                // used below are read.
                var scheme = db.SetScheme
                    .Where(w => criteria.MasterId == 0 && criteria.SchemeId == 0 ||
                                criteria.SchemeId == 0 && criteria.MasterId == w.MasterId ||
                                criteria.MasterId == 0 && criteria.SchemeId == w.Id)
                    .Select(s => new {s.Id, s.MasterId, s.Scheme})
                    .ToList();
                foreach (var sc in scheme)
                {
                    lst.Add(new SchemeOne
                    {
                        Id = sc.Id,
                        MasterId = sc.MasterId ?? 0,
                        XmlScheme = sc.Scheme
                    });
                }
            }
            return lst;
        }

        /// <summary>
        /// Same mapping as GetSetScheme with trimmed master names, but without the permission
        /// filter or DocCount.
        /// </summary>
        public static SchemeCollection FetchViewSetScheme()
        {
            var lst = new SchemeCollection();
            using (var db = DbContextBuilder.Build())
            {
                var scheme = db.SetScheme.Select(s => s).ToList();
                foreach (var sc in scheme)
                {
                    lst.Add(new SchemeOne
                    {
                        Id = sc.Id,
                        MasterId = sc.MasterId ?? 0,
                        MasterName = new SubjectFactory().SubjectInfo(sc.MasterId ?? 0).TrimOrgPrefix(),
                        Name = sc.Name,
                        Note = sc.Note,
                        XmlScheme = sc.Scheme,
                        SetSchemeDate = sc.LastDate,
                        ParentId = sc.ParentId,
                        SetShemeState = (SetShemeStateEnum)sc.SetShemeState
                    });
                }
            }
            return lst;
        }

        public List<(int id, string name)> GetSchemeNodes()
        {
            var retValue = new List<(int id, string name)>();
            using (var db = DbContextBuilder.Build())
            {
                // Distinct master ids, including null, which becomes id 0 below; masters without
                // SchemeView permission are left out.
                var nodes = db.SetScheme.Select(s => s.MasterId).Distinct().ToList();
                var subjToSh = new SubjectFactory();
                foreach (var node in nodes)
                {
                    if (!SecContext.Obj.IsGrantForOrg(
                        QuasaNex.Domain.Items.Security.Perm.Enums.OrgPermissions.SchemeView, node ?? 0)) continue;
                    retValue.Add((node ?? 0, subjToSh.SubjectInfo(node ?? 0).TrimOrgPrefix()));
                }
            }
            return retValue;
        }

        /// <summary>
        /// Collects the numeric values of the File elements across every scheme when setSchemeId is
        /// null, or from that one scheme otherwise, in row order with repeats kept.
        /// </summary>
        public static long[] GetDocumentIds(int? setSchemeId = null)
        {
            var result = new long[] { };
            using (var db = DbContextBuilder.Build())
            {
                foreach (var schm in db.SetScheme.Where(w => setSchemeId == null || w.Id == setSchemeId))
                {
                    try
                    {
                        // The array is built in full before it is appended. A scheme whose XML
                        // fails to parse, or that has a non-numeric File value, therefore adds
                        // none of its ids; the exception is logged and the loop moves on to the
                        // next scheme.
                        var x = XDocument
                            .Load(new StringReader(schm.Scheme))
                            .Descendants("File")
                            .Aggregate(new List<long>(),
                                (o, a) =>
                                {
                                    o.Add(long.Parse(a.Value));
                                    return o;
                                })
                            .ToArray();
                        result = result.Concat(x).ToArray();
                    }
                    catch (Exception e)
                    {
                        LogManager.GetCurrentClassLogger().Error(e);
                    }
                }
            }
            return result;
        }
    }
}

/*
 * Reads and changes organisation records in the Subjects table through Entity Framework, mapping
 * each entity to a SubjectRow. Every method builds its own short-lived context with
 * DbContextBuilder.Build and disposes it before returning, so no context or entity is shared
 * between calls. The Master flag splits rows into own organisations (true) and counteragents
 * (false), and several queries filter or count on it. GetSubject looks a subject up by INN and KPP
 * and falls back to AddSubject, while GetSubjectList applies the security context's See permission
 * and asks HasDiadocKey about each master row.
 */
using NLog;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using System.Threading;

namespace RalleRo.Data.Factories.Subject
{
  /// <summary>
  /// Holds no state apart from the connection string passed to the constructor; every query opens
  /// its own context.
  /// </summary>
  public class SubjectFactory : DbFactory
  {
    /// <summary>
    /// Set only by the string constructor and never read by any method here, which all use
    /// DbContextBuilder.Build instead.
    /// </summary>
    [Obsolete("Строка соединения при использовании фабрики из COM объекта (возможно больше не используется)")]
    public string ConnectionString { get; }

    public SubjectFactory()
    {
    }

    public SubjectFactory(string connectionString)
    {
      this.ConnectionString = connectionString;
    }

    public int AddSubject(SubjectRow row)
    {
      var ret = 0;
      try
      {
        using (SafeKeepEntities db1 = DbContextBuilder.Build())
        {
          // Finds a clash when an existing row's INN is empty or equal, its KPP is empty or equal,
          // and it either has an INN or the same full name. For example, a stored row with INN "A"
          // and no KPP blocks any new row with INN "A", and a stored row with neither INN nor KPP
          // blocks only a new row with the same full name.
          var subj = db1.Subjects.FirstOrDefault(s => ((s.Inn == "" || (s.Inn == null) || s.Inn == row.Inn) && (s.Kpp == "" || (s.Kpp == null) || s.Kpp == row.Kpp)) && ((s.Inn != "" && (s.Inn != null)) || s.Full_Name == row.FullName));
          if (subj != null)
          {
            // An own organisation's message shows only the INN; a counteragent's shows INN and
            // KPP.
            if (subj.Master)
              throw new Exception("В базе данных уже присутствует организация \"" + row.FullName + "\" с ИНН, КПП " + row.Inn + ".");
            throw new Exception("В базе данных уже присутствует контрагент \"" + row.FullName + "\" с ИНН, КПП " + row.Inn + ", " + row.Kpp + ".");
          }

          // Empty INN and KPP are stored as null, so later null checks and exact lookups see one
          // form of "missing".
          row.Inn = string.IsNullOrEmpty(row.Inn) ? null : row.Inn;
          row.Kpp = string.IsNullOrEmpty(row.Kpp) ? null : row.Kpp;
          Subjects subjects = db1.Subjects.Add(new Subjects()
          {
            Inn = row.Inn,
            Kpp = row.Kpp,
            Short_Name = row.ShortName,
            Full_Name = row.FullName,
            Ogrn = row.Ogrn,
            Master = row.Master,
            ForeignTin = row.ForeignTin
          });
          db1.SaveChanges();
          // Read after SaveChanges, once the store-generated key has been written back to the
          // added entity.
          ret = subjects.Id;
        }
      }
      catch (DbEntityValidationException ex)
      {
        // Validation errors are logged as formatted text before being rethrown; every other
        // exception, including the duplicate message above, reaches the caller unchanged.
        Logger.Error(DbFactory.EntityValidationErrorsHandler(ex));
        throw;
      }
      catch (Exception)
      {
        throw;
      }

      return ret;
    }

    public bool UpdateSubject(SubjectRow row)
    {
      bool flag;
      try
      {
        using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
        {
          // An unknown Id changes nothing, so SaveChanges returns 0 and the method returns false;
          // the same happens when every new value equals the stored one.
          var subj = safeKeepEntities.Subjects.FirstOrDefault(f => f.Id == row.Id);
          if (subj != null)
          {
            subj.Inn = string.IsNullOrEmpty(row.Inn) ? null : row.Inn;
            subj.Kpp = string.IsNullOrEmpty(row.Kpp) ? null : row.Kpp;
            subj.Short_Name = row.ShortName;
            subj.Full_Name = row.FullName;
            subj.Ogrn = row.Ogrn;
            subj.Master = row.Master;
            subj.ForeignTin = row.ForeignTin;
          }

          flag = safeKeepEntities.SaveChanges() > 0;
        }
      }
      catch (DbEntityValidationException ex)
      {
        Logger.Error(DbFactory.EntityValidationErrorsHandler(ex));
        throw;
      }
      catch (Exception)
      {
        throw;
      }

      return flag;
    }

    public DeletingResult RemoveSubject(int subjId)
    {
      // Not in a using block; the finally clause disposes the context on every return path.
      SafeKeepEntities db = DbContextBuilder.Build();
      try
      {
        // Reports IdInUse when a DocFlow row names the subject as organisation or counteragent, or
        // a SetScheme row matches the predicate: MasterId equal, or any department or nomenclature
        // row pointing at the subject. Nothing is deleted in that case.
        if (db.DocFlow.Count(c => c.OrganiztionId == (int?) subjId || c.CounteragentId == (int?) subjId) > 0 || db.SetScheme.Count(c => c.MasterId == (int?) subjId || db.DepartmentGeneral.Any(a => a.SubjectId == subjId) || db.Nomenclature.Any(a => a.SubjectId == subjId)) > 0)
          return DeletingResult.IdInUse;
        Subjects subject = db.Subjects.FirstOrDefault(f => f.Id == subjId);
        if (subject != null)
        {
          // Removes each Diadoc org link's boxes and departments before the link rows themselves;
          // the query runs once for the loop and again for RemoveRange.
          IQueryable<Subjects_DiadocOrg> diadocOrg = db.Subjects_DiadocOrg.Where(f => f.SubjectId == subject.Id);
          foreach (Subjects_DiadocOrg item in diadocOrg)
          {
            db.DiadocBoxes.RemoveRange(db.DiadocBoxes.Where(w => w.SubjectDiadocOrgId == item.Id));
            db.DiadocDepartment.RemoveRange(db.DiadocDepartment.Where(w => w.SubjectDiadocOrgId == item.Id));
          }
          if (diadocOrg != null)
            db.Subjects_DiadocOrg.RemoveRange(diadocOrg);
          // The Sbis link is matched by its own id being equal to the subject Id.
          Subject_SbisOrg entity = db.Subject_SbisOrg.FirstOrDefault(f => f.id == (long) subject.Id);
          if (entity != null)
            db.Subject_SbisOrg.Remove(entity);
          db.Subjects.Remove(subject);
        }
        // Only own organisations have profiles removed, together with the CertificateInn rows
        // found through the profiles' Ids.
        if (subject != null && subject.Master)
        {
          IQueryable<SubjectProfile> subjectProfiles = db.SubjectProfile.Include(i => i.CertificateInn).Where(w => w.SubjectId == subjId);
          int[] array = subjectProfiles.Select(s => s.Id).ToArray();
          IQueryable<CertificateInn> entities = db.CertificateInn.Where(w => array.Contains(w.ProfileId));
          db.CertificateInn.RemoveRange(entities);
          db.SubjectProfile.RemoveRange(subjectProfiles);
        }
        try
        {
          // All removals queued above are committed in one SaveChanges. If the subject was not
          // found, nothing is queued, 0 rows change and the result is Failure.
          return db.SaveChanges() > 0 ? DeletingResult.Success : DeletingResult.Failure;
        }
        catch (Exception ex)
        {
          // A failure while saving is logged and reported as Failure rather than thrown;
          // exceptions from the usage check still propagate.
          Logger.Error(ex);
          return DeletingResult.Failure;
        }
      }
      finally
      {
        if (db != null)
          db.Dispose();
      }
    }

    public int GetSubjectCount(bool isMaster)
    {
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
        return safeKeepEntities.Subjects.Count(c => !isMaster || c.Master);
    }

    public int GetSubject(SubjectRow row, bool add = true)
    {
      int val = 0;
      int num = 0;
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
      {
        // An empty KPP on the row lets any KPP match, so several branches of one INN can be
        // returned.
        List<Subjects> list = safeKeepEntities.Subjects.Where(f => f.Inn == row.Inn && (string.IsNullOrEmpty(row.Kpp) || f.Kpp == row.Kpp)).ToList();
        if (list.Count > 0)
        {
          if (list.Count() == 1)
          {
            val = list.FirstOrDefault()?.Id ?? 0;
          }
          else
          {
            // Among several matches, prefers a head office: KPP starting with the first four INN
            // characters and ending in "001". For INN "7701234567", KPP "770101001" qualifies.
            Subjects subjects = list.FirstOrDefault(f => !string.IsNullOrEmpty(f.Kpp) && f.Kpp.StartsWith(f.Inn.Substring(0, 4)) && f.Kpp.EndsWith("001"));
            if (subjects != null)
            {
              val = subjects.Id;
            }
            else
            {
              // Otherwise takes the first match, whose order the query does not fix.
              Subjects subj = list.FirstOrDefault();
              if (subj == null)
                return 0;
              val = subj.Id;
            }
          }
        }
        else if (add)
        {
          try
          {
            // AddSubject's own duplicate check can still throw here, for example when a stored row
            // has no INN but the same full name; that lands in the general catch and yields 0.
            val = this.AddSubject(row);
          }
          catch (DbUpdateException)
          {
            // After a failed insert the method pauses 100 ms and looks the row up once more with
            // add false, so the retry cannot insert again and returns 0 when still absent.
            Thread.Sleep(100);
            val = this.GetSubject(row, false);
            ++num;
          }
          catch (Exception ex)
          {
            // Any other error is logged and reported as 0 rather than thrown.
            Logger.Error(ex, "Ошибка при добавлении субъекта");
            return 0;
          }
          if (num > 10)
            return 0;
        }
      }
      return val;
    }

    public SubjectRow GetSubjectRow(string inn, string kpp, bool isMaster = false)
    {
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
      {
        // Both INN and KPP must match exactly.
        Subjects subj = safeKeepEntities.Subjects.FirstOrDefault(f => f.Inn == inn && f.Kpp == kpp);
        // When isMaster is true, a counteragent hit is treated as not found.
        if (subj != null && !subj.Master & isMaster)
          subj = null;
        return subj == null ? null : new SubjectRow()
        {
          Id = subj.Id,
          Inn = subj.Inn,
          Kpp = subj.Kpp,
          FullName = subj.Full_Name,
          ShortName = subj.Short_Name,
          Ogrn = subj.Ogrn,
          Master = subj.Master,
          ForeignTin = subj.ForeignTin
        };
      }
    }

    public SubjectRow GetSubjectRowByName(string name)
    {
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
      {
        // Case-insensitive match on short or full name, restricted to rows with neither INN nor
        // KPP.
        Subjects subj = safeKeepEntities.Subjects.FirstOrDefault(f => (name.ToUpper() == f.Short_Name.ToUpper() || name.ToUpper() == f.Full_Name.ToUpper()) && string.IsNullOrEmpty(f.Inn) && string.IsNullOrEmpty(f.Kpp));
        return subj == null ? null : new SubjectRow()
        {
          Id = subj.Id,
          Inn = subj.Inn,
          Kpp = subj.Kpp,
          FullName = subj.Full_Name,
          ShortName = subj.Short_Name,
          Ogrn = subj.Ogrn,
          Master = subj.Master,
          ForeignTin = subj.ForeignTin
        };
      }
    }

    public SubjectList GetSubjectList(int[] arrayId, bool canGrantSee = true)
    {
      SubjectList subjectList = new SubjectList();
      try
      {
        using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
        {
          // An empty id array means all subjects.
          int lenght = arrayId.Length;
          foreach (Subjects subject in safeKeepEntities.Subjects.Where(subj => lenght == 0 || arrayId.Contains(subj.Id)).ToList())
          {
            // With canGrantSee true, subjects the current security context may not see are
            // skipped.
            if (!canGrantSee || SecContext.Obj.IsGrantForOrg(OrgPermissions.See, subject.Id))
              subjectList.Add(new SubjectRow()
              {
                Id = subject.Id,
                Inn = subject.Inn,
                Kpp = subject.Kpp,
                ShortName = subject.Short_Name,
                FullName = subject.Full_Name,
                Ogrn = subject.Ogrn,
                Master = subject.Master,
                ForeignTin = subject.ForeignTin
              });
          }

          subjectList.ForEach(fe =>
          {
            if (!fe.Master)
              return;
            // Only own organisations are checked, each through a separate context opened by
            // HasDiadocKey.
            fe.HasDiadocKey = this.HasDiadocKey(fe.Id);
          });
        }
      }
      catch (DbEntityValidationException ex)
      {
        Logger.Error(DbFactory.EntityValidationErrorsHandler(ex));
      }
      catch (Exception ex)
      {
        // Errors are logged and the list built so far is returned, so callers never see an
        // exception from here.
        Logger.Error(ex);
      }

      return subjectList;
    }

    private bool HasDiadocKey(int id)
    {
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
        return !string.IsNullOrEmpty(safeKeepEntities.SubjectProfile.FirstOrDefault(f => f.SubjectId == id)?.DisdocApiKey);
    }

    public string SubjectInfo(int id)
    {
      // Goes through GetSubjectList, so a subject the user may not see gives an empty string, the
      // same as a missing one.
      SubjectRow subjectRow = this.GetSubjectList(new int[1] {
        id
      }).FirstOrDefault();
      if (subjectRow == null)
        return string.Empty;
      // For example "Alpha (7701234567/770101001)", or "Alpha (7701234567)" when KPP is empty.
      return string.Format("{0} ({1}{2})", subjectRow.ShortName, subjectRow.Inn, !string.IsNullOrEmpty(subjectRow.Kpp) ? "/" + subjectRow.Kpp : string.Empty);
    }

    public string SubjectInfo(Subjects subject)
    {
      if (subject == null)
        return string.Empty;
      // Same layout as the id overload, but with the short name passed through TrimOrgPrefix and
      // no permission check.
      return subject.Short_Name.TrimOrgPrefix() + " (" + subject.Inn + (!string.IsNullOrEmpty(subject.Kpp) ? "/" + subject.Kpp : string.Empty) + ")";
    }

    public static string GetSubjectName(int id, bool nonPrefix = true)
    {
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
      {
        string name = safeKeepEntities.Subjects.FirstOrDefault(f => f.Id == id)?.Short_Name;
        if (nonPrefix)
          name = name.TrimOrgPrefix();
        return name;
      }
    }

    public SubjectList GetMasterSubjectList()
    {
      SubjectList subjectList = new SubjectList();
      using (SafeKeepEntities db = DbContextBuilder.Build())
      {
        // Pairs each subject with the number of DocFlow rows naming it as organisation and orders
        // own organisations by that count, descending, so the most used come first.
        foreach (Subjects subject in db.Subjects.Select(s => new
        {
          s = s,
          d = db.DocFlow.Where(f => f.OrganiztionId == (int?) s.Id).Select(f => f.Id).Count()
        }).Where(x => x.s.Master == true).OrderByDescending(x => x.d).Select(x => x.s).ToList())
        {
          // The permission filter runs after the query, so hidden organisations are read and then
          // dropped.
          if (SecContext.Obj.IsGrantForOrg(OrgPermissions.See, subject.Id))
          {
            SubjectRow subjectRow = new SubjectRow()
            {
              Id = subject.Id,
              FullName = subject.Full_Name,
              ShortName = subject.Short_Name.TrimOrgPrefix(),
              Inn = subject.Inn,
              Kpp = subject.Kpp,
              Ogrn = subject.Ogrn,
              Master = subject.Master,
              ForeignTin = subject.ForeignTin
            };
            subjectList.Add(subjectRow);
          }
        }
      }
      return subjectList;
    }

    public List<SubjectRow> GetSubjectList(bool trimName = false)
    {
      List<SubjectRow> subjectRowList = new List<SubjectRow>();
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
      {
        // Unlike the id overload, this one applies no permission filter; AsNoTracking suits a
        // read-only list.
        subjectRowList = safeKeepEntities.Subjects.AsNoTracking().OrderBy(s => s.Short_Name).Select(s => new SubjectRow()
        {
          Id = s.Id,
          FullName = s.Full_Name,
          ShortName = s.Short_Name,
          Inn = s.Inn,
          Kpp = s.Kpp,
          Ogrn = s.Ogrn,
          Master = s.Master,
          ForeignTin = s.ForeignTin
        }).ToList();
        // Trimming happens after ToList, in memory, where the extension method can run.
        subjectRowList.ForEach(fe => fe.ShortName = trimName ? fe.ShortName.TrimOrgPrefix() : fe.ShortName);
      }
      return subjectRowList;
    }

    public List<(string inn, string kpp)> GetExistsInnKpp()
    {
      List<(string inn, string kpp)> valueTupleList = new List<(string inn, string kpp)>();
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
      {
        // Pairs are returned as stored, so a missing INN or KPP appears as null.
        foreach (Subjects subjects in safeKeepEntities.Subjects)
        {
          (string inn, string kpp) valueTuple = (subjects.Inn, subjects.Kpp);
          valueTupleList.Add(valueTuple);
        }
      }
      return valueTupleList;
    }

    public int GetDiadocSubjectId(string orgId)
    {
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
      {
        Subjects_DiadocOrg subjectsDiadocOrg = safeKeepEntities.Subjects_DiadocOrg.FirstOrDefault(f => f.OrgId == orgId);
        // Returns the link row's own Id, not its SubjectId; 0 when no link has that orgId.
        return subjectsDiadocOrg != null ? subjectsDiadocOrg.Id : 0;
      }
    }

    public int GetTotalOrgCount(SubjectFactory.TotalCount total = SubjectFactory.TotalCount.All)
    {
      // All counts every row, MyOrg only own organisations, Counteragent only the rest.
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
        return safeKeepEntities.Subjects.Count(c => total == SubjectFactory.TotalCount.All || total == SubjectFactory.TotalCount.MyOrg && c.Master || total == SubjectFactory.TotalCount.Counteragent && !c.Master);
    }

    public List<OrgInRoleEdit> FetchOrgsInRole(int roleId, int permBlockId)
    {
      List<OrgInRoleEdit> orgInRoleEditList = new List<OrgInRoleEdit>();
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
      {
        List<Subjects> list = safeKeepEntities.Subjects.Where(s => s.Master).ToList();
        // Only permission blocks of this block type are consulted.
        int num = 3;
        // Collects object ids from the role's other blocks of that type, excluding the block being
        // edited, so IsUseInRole marks organisations already taken by another block.
        List<long> data = safeKeepEntities.PermObject.Include(o => o.PermBlock).Where(o => o.PermBlock.RoleId.Value == roleId && o.PermBlock.BlockType.Value == num && o.PermBlockId.Value != permBlockId).Select(o => o.ObjectId.Value).ToList();
        foreach (Subjects subj in list)
        {
          // Falls back to the full name when the short name is blank, giving "[INN/KPP] name" or
          // "[INN] name" when KPP is empty.
          string str1 = string.IsNullOrWhiteSpace(subj.Short_Name) ? subj.Full_Name : subj.Short_Name;
          string str2;
          if (string.IsNullOrEmpty(subj.Kpp))
            str2 = string.Format("[{0}] {1}", subj.Inn, str1);
          else
            str2 = string.Format("[{0}/{1}] {2}", subj.Inn, subj.Kpp, str1);
          OrgInRoleEdit orgInRoleEdit = new OrgInRoleEdit()
          {
            Id = subj.Id,
            Check = false,
            Name = str2,
            Inn = subj.Inn,
            Kpp = subj.Kpp,
            IsUseInRole = data.Contains((long) subj.Id)
          };
          orgInRoleEditList.Add(orgInRoleEdit);
        }
      }
      return orgInRoleEditList;
    }

    public SubjectRow GetSubjectRowByOrgId(long orgId)
    {
      SubjectRow subjectRow = null;
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
      {
        // The int Id is widened to long for the comparison; the method returns null when no row
        // matches.
        Subjects subjects = safeKeepEntities.Subjects.Where(subj => (long) subj.Id == orgId).FirstOrDefault();
        if (subjects != null)
        {
          subjectRow = new SubjectRow()
          {
            Id = subjects.Id,
            ShortName = subjects.Short_Name,
            FullName = subjects.Full_Name,
            Inn = subjects.Inn,
            Kpp = subjects.Kpp,
            Ogrn = subjects.Ogrn,
            Master = subjects.Master,
            ForeignTin = subjects.ForeignTin
          };
        }
      }
      return subjectRow;
    }

    public static bool IsOneMyorg()
    {
      using (SafeKeepEntities safeKeepEntities = DbContextBuilder.Build())
        return safeKeepEntities.Subjects.Count(c => c.Master) == 1;
    }

    /// <summary>
    /// Selects which rows GetTotalOrgCount counts, by the Master flag.
    /// </summary>
    public enum TotalCount
    {
      All,
      MyOrg,
      Counteragent,
    }
  }
}

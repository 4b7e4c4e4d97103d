/*
 * Writes one user action record per Create call and reads or purges records by filter and by day
 * range, each call on its own context. Create stores LogDateTime as given, while GetAll converts
 * stored values with ToLocalTime and compares them with day bounds passed through ToUniversalTime,
 * so stored times are treated as UTC. GetAll and DeleteByPeriod catch every exception and log it
 * through NLog instead of rethrowing, while Create lets errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using QuasaNex.Domain.Items.Security.Logger;

namespace RalleRo.Data.Factories.Security
{
    public class UserActionLoggerFactory
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public void Create(UserActionInfo rec)
        {
            using (var db = DbContextBuilder.Build())
            {
                var entity = new UserActionLog
                {
                    ActionType = (int)rec.ActionType,
                    AppUserName = rec.AppUserName,
                    Comment = rec.Comment,
                    DomainName = rec.DomainName,
                    IpAddress = rec.IpAddress,
                    LogDateTime = rec.LogDateTime,
                    MachineName = rec.MachineName,
                    MachineUserName = rec.MachineUserName
                };
                db.UserActionLog.Add(entity);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Builds the query step by step, adding a Where only for each criterion that is set; null
        /// values and empty strings mean no filter. Text fields match exactly except Comment, which
        /// matches any substring. Results come newest first with times converted to local. On any
        /// error the exception is logged and the list built so far is returned, which is empty if
        /// the query failed.
        /// </summary>
        public List<UserActionInfo> GetAll(UserActionLogCriteria criteria)
        {
            var res = new List<UserActionInfo>();
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    var dtos = db.UserActionLog.AsNoTracking().Select(r => r);
                    if (criteria.ActionType.HasValue)
                    {
                        // Copying the value to a local lets the lambda capture a plain int instead
                        // of the nullable property.
                        var val = criteria.ActionType.Value;
                        dtos = dtos.Where(r => r.ActionType == val);
                    }

                    if (!string.IsNullOrEmpty(criteria.AppUserName))
                    {
                        dtos = dtos.Where(r => r.AppUserName == criteria.AppUserName);
                    }
                    if (!string.IsNullOrEmpty(criteria.IpAddress))
                    {
                        dtos = dtos.Where(r => r.IpAddress == criteria.IpAddress);
                    }
                    if (!string.IsNullOrEmpty(criteria.DomainName))
                    {
                        dtos = dtos.Where(r => r.DomainName == criteria.DomainName);
                    }
                    if (!string.IsNullOrEmpty(criteria.MachineName))
                    {
                        dtos = dtos.Where(r => r.MachineName == criteria.MachineName);
                    }
                    if (!string.IsNullOrEmpty(criteria.MachineUserName))
                    {
                        dtos = dtos.Where(r => r.MachineUserName == criteria.MachineUserName);
                    }
                    if (!string.IsNullOrEmpty(criteria.Comment))
                    {
                        dtos = dtos.Where(r => r.Comment.Contains(criteria.Comment));
                    }
                    if (criteria.StartLogDateTime.HasValue)
                    {
                        // Only the date part is kept, and ToUniversalTime treats the resulting
                        // Unspecified-kind value as local, so the lower bound is local midnight at
                        // the start of that day, expressed in UTC.
                        var dt1 = new DateTime(criteria.StartLogDateTime.Value.Year, criteria.StartLogDateTime.Value.Month, criteria.StartLogDateTime.Value.Day);
                        var dt = dt1.ToUniversalTime();
                        dtos = dtos.Where(r => r.LogDateTime >= dt);
                    }
                    if (criteria.EndLogDateTime.HasValue)
                    {
                        var dt1 = new DateTime(criteria.EndLogDateTime.Value.Year, criteria.EndLogDateTime.Value.Month, criteria.EndLogDateTime.Value.Day);
                        // Moving to the next local midnight and comparing with < makes the end day
                        // inclusive: for an end on day D at any hour, entries up to but not
                        // including the midnight that starts D+1 match.
                        dt1 = dt1.AddDays(1);
                        var dt = dt1.ToUniversalTime();
                        dtos = dtos.Where(r => r.LogDateTime < dt);
                    }

                    var dtosList = dtos.OrderByDescending(u => u.LogDateTime).ToList();
                    foreach (var item in dtosList)
                    {
                        res.Add(new UserActionInfo
                        {
                            ActionType = (UserActionType)item.ActionType,
                            AppUserName = item.AppUserName,
                            Comment = item.Comment,
                            DomainName = item.DomainName,
                            IpAddress = item.IpAddress,
                            LogDateTime = item.LogDateTime.ToLocalTime(),
                            MachineName = item.MachineName,
                            MachineUserName = item.MachineUserName
                        });
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Ошибка при получении журнала действий пользователя.");
            }
            return res;
        }

        /// <summary>
        /// Deletes entries from midnight of begin's day up to the midnight after end's day, both
        /// turned to UTC for local or unspecified inputs. The bounds go as parameters in yyyy-MM-dd
        /// HH:mm:ss form, which CONVERT style 120 parses on SQL Server regardless of language
        /// settings. Errors are logged and swallowed.
        /// </summary>
        public void DeleteByPeriod(DateTime begin, DateTime end)
        {
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    var dtBeginStr = begin.Date.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                    
                    var dtEndStr = end.Date.AddDays(1).ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");

                    db.Database.ExecuteSqlCommand(@"delete from dbo.UserActionLog where LogDateTime >= CONVERT(datetime2, {0}, 120) and LogDateTime < CONVERT(datetime2, {1}, 120)", dtBeginStr, dtEndStr);
                    db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Ошибка при очистке журнала действий пользователя.");
            }
        }
    }
}

/*
 * Stores and reads Diadoc mission rows and their per-box unloading rows through Entity Framework.
 * SetMission inserts a mission with its unloading rows, FixMission updates one mission by id, and
 * AvailableActiveMission and WatchingBox look only at in-action missions of one type.
 * GetActiveMissionList maps every mission to a domain object, and CleanMissions deletes missions
 * together with their unloading rows. Each method builds its own context inside a using block, so
 * no state carries over between calls. The mission type is stored as a short and cast back to
 * MissionType when read.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.Task;

namespace RalleRo.Data.Factories.Tasks {
    public class DiadocMissionFactory : DbFactory
    {
        public int SetMission(DiadocMissionDom mission)
        {
            using (var entity = DbContextBuilder.Build())
            {
                var diadocMission = new DiadocMission
                {
                    MissionType = (short)mission.MissionType,
                    InAction = mission.InAction,
                    Account = mission.Account,
                    Machine = mission.Machine,
                    BeginTime = mission.BeginTime,
                    Application = mission.Application
                };

                entity.DiadocMission.Add(diadocMission);
                // This first save makes the database fill in diadocMission.Id before it is copied
                // into each unloading's MissionId, where it would otherwise still be zero.
                entity.SaveChanges();

                // An empty list leaves the mission saved with no unloading rows; LastEventId and
                // LastTimestamp are not copied, so new rows keep their defaults.
                foreach (var unloading in mission.DiadocUnloadingDoms)
                {
                    diadocMission.DiadocUnloading.Add(new DiadocUnloading()
                    {
                        BoxId = unloading.BoxId,
                        MissionId = diadocMission.Id,
                        StartTime = unloading.StartTime,
                        FinishTime = unloading.FinishTime
                    });
                }

                entity.SaveChanges();

                return diadocMission.Id;
            }
        }

        /// <summary>
        /// Sets InAction and EndTime and overwrites ResultInfo only when the text is non-empty. It
        /// returns true when a row was written; any exception, including the one raised when no
        /// mission has this id, is logged and gives false.
        /// </summary>
        public bool FixMission(int id, bool action, string resultInfo, DateTime endTime)
        {
            using (var entity = DbContextBuilder.Build())
            {
                try
                {
                    var mission = entity.DiadocMission.FirstOrDefault(f => f.Id == id);
                    mission.InAction = action;
                    if (!string.IsNullOrEmpty(resultInfo))
                    {
                        mission.ResultInfo = resultInfo;
                    }

                    mission.EndTime = endTime;

                    // If every assigned value equals the stored one, SaveChanges writes nothing
                    // and returns 0, so the result is false.
                    return entity.SaveChanges() > 0;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                    return false;
                }
               
            }
        }

        public bool AvailableActiveMission(MissionType type)
        {
            using (var entity = DbContextBuilder.Build())
            {
                // Any turns into a single existence query, so no mission rows are loaded.
                return entity.DiadocMission.Any(a => a.InAction && a.MissionType == (short)type);
            }
        }

        public List<DiadocUnloadingDom> WatchingBox(MissionType type)
        {
            var boxes = new List<DiadocUnloadingDom>();

            using (var entity = DbContextBuilder.Build())
            {
                // Include loads each mission's unloading rows in the same query. A box that
                // belongs to two in-action missions therefore appears twice in the flattened
                // result.
                var missions = entity.DiadocMission.Include(i => i.DiadocUnloading).Where(a => a.InAction && a.MissionType == (short)type);

                foreach (var mission in missions)
                {
                    foreach (var box in mission.DiadocUnloading)
                    {
                        boxes.Add(new DiadocUnloadingDom()
                        {
                            Id = box.Id,
                            BoxId = box.BoxId,
                            FinishTime = box.FinishTime,
                            LastEventId = box.LastEventId,
                            MissionId = box.MissionId,
                            StartTime = box.StartTime,
                            LastTimestamp = box.LastTimestamp

                        });
                    }
                }

                return boxes;
            }
        }

        /// <summary>
        /// The query has no InAction filter, so finished missions are returned too, with the latest
        /// BeginTime first.
        /// </summary>
        public List<DiadocMissionDom> GetActiveMissionList()
        {
            var missionList = new List<DiadocMissionDom>();

            using (var entity = DbContextBuilder.Build())
            {
                var missions = entity.DiadocMission.OrderByDescending(o => o.BeginTime);

                foreach(var m in missions)
                {
                    missionList.Add(new DiadocMissionDom()
                    {
                        Id = m.Id,
                        Account = m.Account,
                        InAction = m.InAction,
                        BeginTime = m.BeginTime,
                        EndTime = m.EndTime,
                        Machine = m.Machine,
                        MissionType = (MissionType)m.MissionType,
                        ResultInfo = m.ResultInfo,
                        Application = m.Application
                    });
                }
            }
            return missionList;
        }

        /// <summary>
        /// Ids with no matching mission are ignored, and an empty array deletes nothing.
        /// </summary>
        public void CleanMissions(int[] ids)
        {
            using (var entity = DbContextBuilder.Build())
            {
                var remMission = entity.DiadocMission.Where(w => ids.Contains(w.Id));

                // The ids are read back from the database so that only unloading rows of missions
                // that really exist are selected. Removing those rows in the same SaveChanges as
                // their missions leaves no unloading row pointing at a deleted mission.
                var missionIds = remMission.Select(s => s.Id).ToList();
                var unloading = entity.DiadocUnloading.Where(w => missionIds.Contains(w.MissionId));

                entity.DiadocUnloading.RemoveRange(unloading);
                entity.DiadocMission.RemoveRange(remMission);

                entity.SaveChanges();
            }
        }
    }
}

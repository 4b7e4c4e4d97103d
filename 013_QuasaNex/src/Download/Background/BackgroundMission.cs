using RalleRo.Data.Factories.Tasks;
using QuasaNex.Domain.Items.Task;
using QuasaNex.Services.AppReport;
using System;

namespace QuasaNex.Download.Background
{
    public class BackgroundMission
    {
        /// <summary>
        /// Проверяем - не выполняется данный тип Mission
        /// </summary>
        /// <param name="type">Тип задания</param>
        /// <returns></returns>
        public static bool IsActiveMission(MissionType type)
        {
            // The result comes straight from the factory; the summary says a mission of this type
            // is currently running.
            return new DiadocMissionFactory().AvailableActiveMission(type);
        }
        /// <summary>
        /// Исправляем MissionId
        /// </summary>
        /// <param name="missId"></param>
        /// <param name="loging"></param>
        public static void FixMission(int missId, string loging)
        {
            // The second argument (false) and DateTime.Now are passed to the factory with the log
            // text.
            new DiadocMissionFactory().FixMission(missId, false, loging, DateTime.Now);
        }
        /// <summary>
        /// Создаем задание Mission
        /// </summary>
        /// <param name="missionType"></param>
        /// <returns></returns>
        public static int CreateMission(MissionType missionType, string app)
        {
            // The mission is created with InAction = true, the current user and machine, and the
            // local start time. It returns the factory's result from SetMission.
            return new DiadocMissionFactory().SetMission(new DiadocMissionDom
            {
                InAction = true,
                MissionType = missionType,
                Account = B2SysInfo.Instance.UserName,
                Machine = B2SysInfo.Instance.MachineName,
                BeginTime = DateTime.Now,
                Application = app
            });
        }

    }
}

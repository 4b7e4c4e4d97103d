/*
 * Console entry point that registers the Diadoc, sender and RalleRo modules into the shared
 * service locator. It then runs the background task whose name follows a "-m" argument.
 */
using System.Linq;
using Autofac;
using DiadocApiAction;
using DiadocSenderThree;
using RalleRo;
using QuasaNex.Interface;

namespace AppBackgroundMission
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<DiadocApiActionModule>();
            builder.RegisterModule<DiadocSenderModule>();
            builder.RegisterModule<RalleRoActionModule>();
            ServiceLocator.SetContainer(builder);

            var isMission = args.FirstOrDefault(f => f == "-m");
            if (isMission == null) return;
            // For args "-m Task1" this yields "Task1". If "-m" is the last argument, nothing
            // follows it and the program exits.
            var taskName = args.SkipWhile(s => s != isMission).Skip(1).FirstOrDefault();
            if (taskName == null) return;
            var run = new RunMission();
            run.GetMission(taskName);
        }
    }
}

/*
 * Hosts the mail service. Under the service control manager it hands the services to
 * ServiceBase.Run. In an interactive session it starts each one through OnStart, waits for a key,
 * then calls OnStop on each in the same order.
 */
using System;
using System.ServiceProcess;
using System.Reflection;

namespace kmaild
{
    class Program
    {
        static void Main(string[] args)
        {
            var servicesToRun = new ServiceBase[] 
            { 
                new MailService() 
            };

            // for debugging
            if (System.Environment.UserInteractive) {
                RunInteractive(servicesToRun);
            } else {
                ServiceBase.Run(servicesToRun);
            }
        }

        public static void RunInteractive(ServiceBase[] servicesToRun)
        {
            Console.WriteLine("Services running in interactive mode.");
            Console.WriteLine();

            // OnStart is protected, so it can only be reached from here through reflection with
            // NonPublic. Each service gets an empty argument array.
            MethodInfo onStartMethod = typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
            {
                Console.Write("Starting {0}...", service.ServiceName);
                onStartMethod.Invoke(service, new object[] { new string[] { } });
                Console.WriteLine("Started");
            }

            Console.WriteLine();
            Console.WriteLine("Press any key to stop the services and end the process...");
            Console.ReadKey();
            Console.WriteLine();

            MethodInfo onStopMethod = typeof(ServiceBase).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
            {
                Console.Write("Stopping {0}...", service.ServiceName);
                // OnStop takes no parameters, so null is passed as the argument array.
                onStopMethod.Invoke(service, null);
                Console.WriteLine("Stopped");
            }

            Console.WriteLine();
            Console.WriteLine("All services stopped.");
        }
    }
}

// The phone stand-in's entry point: starts the app, shows its screen, then carries out one action a line from standard input.
using System;
using System.IO;

namespace PhoneStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var dataFolder = args.Length > 1 && args[0] == "--data" ? args[1] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".phone-standin");
            var phone = new Phone(dataFolder);
            Console.Write(phone.Screen());
            string action;
            while ((action = Console.ReadLine()) != null)
            {
                if (action.Trim().Length == 0)
                {
                    continue;
                }
                Console.WriteLine("> " + action);
                try
                {
                    Console.Write(phone.Do(action.Trim()));
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine("?? " + e.Message);
                }
            }
            return 0;
        }
    }
}

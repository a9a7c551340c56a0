/*
 * Opens the program's own assembly through the binder and builds Greeter objects by type name,
 * with and without a constructor argument. It then calls Greet and reads and writes the Name
 * property by string, not through compiled calls.
 */
using System;
using PrilaTia.DynamicBinder;

namespace Example
{
    public class Greeter
    {
        public string Name { get; set; }
        public Greeter() { Name = "world"; }
        public Greeter(string name) { Name = name; }
        public string Greet(string greeting) { return greeting + ", " + Name + "!"; }
    }

    public static class Program
    {
        public static void Main()
        {
            AssemblyBinder assembly = new AssemblyBinder(typeof(Greeter).Assembly.Location);

            InstanceBinder plain = assembly.CreateInstance("Example.Greeter");
            Console.WriteLine(plain.CallMethod("Greet", "Hello"));

            // Passing "Ada" selects the one-string constructor, so Greet prints "Hi, Ada!" instead
            // of using "world".
            InstanceBinder named = assembly.CreateInstance("Example.Greeter", "Ada");
            Console.WriteLine(named.CallMethod("Greet", "Hi"));

            named.SetProperty("Name", "Grace");
            Console.WriteLine("Name is now " + named.GetProperty("Name"));
        }
    }
}

/*
 * Declares small public types that the binder tests reach only by name. They are a base class, a
 * subclass with static, instance, optional-parameter, throwing and indexer members, a class whose
 * only static property is named Item, a class whose constructor throws, and an enum.
 */
using System;

// Small types that the tests reach by name through the binders.
namespace Zoo
{
    public class Animal
    {
        public string Kind = "animal";
        public int Legs { get; set; }
    }

    public class Otter : Animal
    {
        /// <summary>
        /// Count and Zone are static, so a value set in one test stays visible to later tests.
        /// </summary>
        public static int Count;
        public static string Zone { get; set; }
        public string Name { get; set; }
        public int Age;

        public Otter() { Name = "nameless"; }
        public Otter(string name, int age) { Name = name; Age = age; }

        public static int Add(int a, int b) { return a + b; }
        public string Greet(string greeting, string end = "!") { return greeting + " " + Name + end; }
        public void Bite() { throw new InvalidOperationException("bitten"); }
        public string this[int i] { get { return Name + i; } }
    }

    public class Pool
    {
        /// <summary>
        /// Item is the name C# gives an indexer, but here it is an ordinary static property.
        /// </summary>
        public static string Item { get { return "deep"; } }
    }

    public class Broken
    {
        public Broken() { throw new InvalidOperationException("broken"); }
    }

    public enum Mood { Calm, Wild }
}

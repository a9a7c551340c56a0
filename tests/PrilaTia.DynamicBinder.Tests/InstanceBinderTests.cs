/*
 * Tests InstanceBinder on one Otter named Lou, aged 5. It covers binding, rebuilding through
 * constructors, calls with a missing optional argument, and reading and writing properties, fields
 * and the indexer, including members declared on the base class Animal. Each test builds its own
 * binder.
 */
using System;
using System.Reflection;
using PrilaTia.DynamicBinder;
using Xunit;
using Zoo;

namespace PrilaTia.DynamicBinder.Tests
{
    public class InstanceBinderTests
    {
        private readonly Otter lou = new Otter("Lou", 5);

        [Fact]
        public void BindsTheObjectGiven()
        {
            Assert.Same(lou, new InstanceBinder(lou).BoundInstance);
        }

        [Fact]
        public void ConstructorRebindsToTheObjectItBuilds()
        {
            InstanceBinder binder = new InstanceBinder(lou);
            // Constructor replaces the bound object and leaves Lou unchanged. With no arguments it
            // falls back to the parameterless constructor.
            binder.Constructor("Zed", 11);
            Otter zed = Assert.IsType<Otter>(binder.BoundInstance);
            Assert.Equal(("Zed", 11), (zed.Name, zed.Age));
            binder.Constructor();
            Assert.Equal("nameless", ((Otter)binder.BoundInstance).Name);
        }

        [Fact]
        public void CallMethodFillsAMissingOptionalAndWrapsAThrow()
        {
            InstanceBinder binder = new InstanceBinder(lou);
            // Type.Missing stands in for the end parameter, so its default "!" completes "Hi
            // Lou!".
            Assert.Equal("Hi Lou!", binder.CallMethod("Greet", "Hi", Type.Missing));
            // An exception thrown inside the invoked method comes back wrapped, with the original
            // exception as InnerException.
            Assert.IsType<InvalidOperationException>(Assert.Throws<TargetInvocationException>(() => binder.CallMethod("Bite")).InnerException);
        }

        [Fact]
        public void SetsAndReadsPropertiesInheritedToo()
        {
            InstanceBinder binder = new InstanceBinder(lou);
            binder.SetProperty("Legs", 4);
            Assert.Equal(4, binder.GetProperty("Legs"));
            Assert.Equal("Lou", binder.GetProperty("Name"));
        }

        [Fact]
        public void GetIndexerReadsTheIndexer()
        {
            // The indexer returns Name followed by the index, so 2 gives "Lou2".
            Assert.Equal("Lou2", new InstanceBinder(lou).GetIndexer(2));
        }

        [Fact]
        public void SetsAndReadsFieldsInheritedToo()
        {
            InstanceBinder binder = new InstanceBinder(lou);
            binder.SetField("Kind", "otter");
            Assert.Equal("otter", binder.GetField("Kind"));
            Assert.Equal(5, binder.GetField("Age"));
        }
    }
}

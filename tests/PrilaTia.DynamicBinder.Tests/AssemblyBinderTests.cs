/*
 * Tests AssemblyBinder against the Zoo types. Each test reaches a type, constructor, static member
 * or enum by its name string and compares the result with the compiled type or a known value. Each
 * test gets its own binder, opened from the file path of the assembly that holds Otter, because
 * xUnit builds a fresh class instance per test. The static Otter members touched here are shared
 * across tests, so each test writes such a member before reading it.
 */
using System;
using PrilaTia.DynamicBinder;
using Xunit;
using Zoo;

namespace PrilaTia.DynamicBinder.Tests
{
    public class AssemblyBinderTests
    {
        private readonly AssemblyBinder binder = new AssemblyBinder(typeof(Otter).Assembly.Location);

        [Fact]
        public void OpensAnAssemblyByPathOrAsLoaded()
        {
            Assert.Equal(typeof(Otter), binder.GetType("Zoo.Otter"));
            Assert.Equal(typeof(Otter), new AssemblyBinder(typeof(Otter).Assembly).GetType("Zoo.Otter"));
        }

        [Fact]
        public void CreateInstanceMatchesTheNameWithoutCase()
        {
            // The mixed case in "zoo.OTTER" shows that the type lookup ignores case. The
            // parameterless constructor runs, which gives "nameless".
            Otter otter = Assert.IsType<Otter>(binder.CreateInstance("zoo.OTTER").BoundInstance);
            Assert.Equal("nameless", otter.Name);
            // A missing type throws TypeLoadException here, while GetType returns null for the
            // same name.
            Assert.Throws<TypeLoadException>(() => binder.CreateInstance("Zoo.Whale"));
        }

        [Fact]
        public void CreateInstanceThrowsTheConstructorsOwnException()
        {
            // The constructor's own exception arrives unwrapped, with its message intact, not
            // inside a TargetInvocationException.
            Assert.Equal("broken", Assert.Throws<InvalidOperationException>(() => binder.CreateInstance("Zoo.Broken")).Message);
        }

        [Fact]
        public void CreateInstanceBuildsFromTheArgs()
        {
            Otter otter = (Otter)binder.CreateInstance("Zoo.Otter", "Pip", 3).BoundInstance;
            Assert.Equal("Pip", otter.Name);
            Assert.Equal(3, otter.Age);
            Assert.Throws<TypeLoadException>(() => binder.CreateInstance("Zoo.Whale", "Pip", 3));
        }

        [Fact]
        public void CallStaticMethodReturnsItsResultAndMissingTypeThrows()
        {
            Assert.Equal(5, binder.CallStaticMethod("Zoo.Otter", "Add", 2, 3));
            Assert.Throws<TypeLoadException>(() => binder.CallStaticMethod("Zoo.Whale", "Add", 2, 3));
        }

        [Fact]
        public void GetStaticIndexerReadsTheStaticItem()
        {
            // Pool has no indexer. The value comes from its static property named Item.
            Assert.Equal("deep", binder.GetStaticIndexer("Zoo.Pool"));
        }

        [Fact]
        public void SetsAndReadsAStaticProperty()
        {
            binder.SetStaticProperty("Zoo.Otter", "Zone", "river");
            Assert.Equal("river", binder.GetStaticProperty("Zoo.Otter", "Zone"));
        }

        [Fact]
        public void SetsAndReadsAStaticField()
        {
            binder.SetStaticField("Zoo.Otter", "Count", 7);
            Assert.Equal(7, binder.GetStaticField("Zoo.Otter", "Count"));
        }

        [Fact]
        public void ValidateTypeAcceptsOnlyTheImmediateBaseClass()
        {
            Assert.True(binder.ValidateType("Zoo.Otter", typeof(Animal)));
            // Otter's base is Animal, so object fails even though it is an ancestor: only the
            // direct base counts.
            Assert.False(binder.ValidateType("Zoo.Otter", typeof(object)));
        }

        [Fact]
        public void GetTypeGivesNullForAMissingName()
        {
            Assert.Null(binder.GetType("Zoo.Whale"));
        }

        [Fact]
        public void GetEnumGivesTheEnumOrNullForAnotherOrMissingType()
        {
            Assert.Equal(typeof(Mood), binder.GetEnum("Zoo.Mood"));
            // A type that exists but is not an enum gives null, the same as a missing name.
            Assert.Null(binder.GetEnum("Zoo.Otter"));
            Assert.Null(binder.GetEnum("Zoo.Whale"));
        }
    }
}

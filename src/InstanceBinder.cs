/*
 * Wraps one object and reaches its constructors, methods, properties, indexer and fields by name
 * through reflection. The type t is read once from the first object and never reassigned, while
 * Instance is replaced by each Constructor call, so later calls act on the object the last
 * Constructor call built. Property, field and indexer access first asks locateType which class in
 * the hierarchy declares the member, then invokes through that class.
 */
using System;
using System.Reflection;

namespace PrilaTia.DynamicBinder
{
    public class InstanceBinder
    {
        
        private object Instance;
        private Type t;
        public InstanceBinder(object instance)
        {
            Instance = instance;
            // A null instance throws NullReferenceException here, because GetType is called on it.
            t = Instance.GetType();
        }
        public void Constructor(params object[] args)
        {
            
            // CreateInstance builds a new object of type t from args, and it becomes the bound
            // Instance.
            Instance = t.InvokeMember(null, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.CreateInstance, null, null, args);


        }
        public void Constructor()
        {
            // A null argument list selects the public parameterless constructor.
            Instance = t.InvokeMember(null, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.CreateInstance, null, null, null);
        }
        
        public object CallMethod(string Method, params object[] parameters)
        {
            
            // Unlike the property and field accessors, this skips locateType and binds on t
            // directly; OptionalParamBinding lets callers leave out trailing optional parameters.
            return t.InvokeMember(Method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.OptionalParamBinding, null, Instance, parameters);
        }
        public object GetProperty(string Property)
        {
           
            Type ty = locateType(Property, MemberTypes.Property);
            return ty.InvokeMember(Property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.OptionalParamBinding, null, Instance, null);
        }
        public object GetIndexer(params object[] args)
        {
            // The indexer is reached as the property named Item, with args as its index values.
            Type ty = locateType("Item",MemberTypes.Property);
            return ty.InvokeMember("Item", BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.OptionalParamBinding, null, Instance, args);
        }
        public void SetProperty(string Property, object Value)
        {
            
            Type ty = locateType(Property, MemberTypes.Property);
            ty.InvokeMember(Property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.OptionalParamBinding, null, Instance, new object[] { Value });
        }
        public void SetField(string Field, object Value)
        {
            Type ty = locateType(Field, MemberTypes.Field);
            ty.InvokeMember(Field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetField | BindingFlags.OptionalParamBinding, null, Instance, new object[] { Value });
        }
        public object GetField(string Field)
        {
            Type ty = locateType(Field, MemberTypes.Field);
            return ty.InvokeMember(Field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.OptionalParamBinding, null, Instance, null);
        }
        public object BoundInstance
        {
            get
            {
                return Instance;
            }
        }
        private Type locateType(string Name, MemberTypes type)
        {
            //Locate member method
            Type ty = t;
            // A single public match on t itself ends the search at once.
            MemberInfo[] minfo = ty.GetMember(Name, type, BindingFlags.Public | BindingFlags.Instance );
            // The walk stops at the first base type with any match, public or not; Object has no
            // base type, so the loop always ends.
            while (minfo.Length == 0 && ty.BaseType != null)
            {
                ty = ty.BaseType;
                minfo = ty.GetMember(Name,type, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public );
                
            }
            // If nothing matched anywhere, or a base type declared several same-named members (as
            // overloaded indexers do), the result falls back to t.
            if (minfo.Length == 1)
            {
                return ty;
            }
            return t;
        }
    }
}

using System;
using System.Reflection;

namespace PrilaTia.DynamicBinder
{
    /// <summary>
    /// Wraps one loaded assembly. Every member looks types up by name in that assembly only.
    /// </summary>
    public class AssemblyBinder
    {
        
        private Assembly asm;
        public AssemblyBinder(string assemblyPath)
        {
            // LoadFrom loads the file in the load-from context, so its dependencies are resolved
            // relative to its own folder.
            asm = Assembly.LoadFrom(assemblyPath);
        }
        public AssemblyBinder(Assembly a)
        {
            asm = a;
        }
        public InstanceBinder CreateInstance(string InstanceType)
        {
            try
            {
                // The true arguments make a missing type throw TypeLoadException and the type-name
                // lookup case-insensitive. The object is built with the type's public parameterless
                // constructor.
                InstanceBinder ib = new InstanceBinder(Activator.CreateInstance(asm.GetType(InstanceType, true, true)));
                ib.Constructor();
                return ib;
            }
            catch(TargetInvocationException e)
            {
                // Exceptions raised inside reflected calls arrive wrapped, so the inner exception
                // is rethrown to surface the callee's own error. Any other exception passes as is.
                throw e.InnerException;
            }
        }
        public InstanceBinder CreateInstance(string InstanceType, params object[] args)
        {
            try
            {
                // The object is first built with the parameterless constructor; the Constructor
                // call below then rebuilds it from args and the binder keeps that object.
                InstanceBinder ib = new InstanceBinder(Activator.CreateInstance(asm.GetType(InstanceType, true, true)));
                ib.Constructor(args);
                return ib;
            }
            catch (TargetInvocationException ee)
            {
                throw ee.InnerException;
            }
        }
        public object CallStaticMethod(string type, string Method, params object[] values)
        {
            // The true argument makes a missing type throw TypeLoadException rather than return
            // null.
            Type t = asm.GetType(type,true);
            
            return t.InvokeMember(Method,BindingFlags.Public |BindingFlags.Static | BindingFlags.InvokeMethod,null,null,values);
            
        }
        public object GetStaticIndexer(string type, params object[] args)
        {
            Type t = asm.GetType(type,true);
            // "Item" is the default member name C# gives an indexer, so args are the index values.
            return t.InvokeMember("Item", BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty, null, null, args);
        
        }
        public void SetStaticProperty(string type, string Property, object Value)
        {
            Type t = asm.GetType(type,true);
            // OptionalParamBinding lets a setter with optional extra parameters bind to the single
            // value passed.
            t.InvokeMember(Property,BindingFlags.Public | BindingFlags.Static | BindingFlags.OptionalParamBinding | BindingFlags.SetProperty,null,null, new object[] { Value });
        }
        public object GetStaticProperty(string type, string Property)
        {
            Type t = asm.GetType(type,true);
            return t.InvokeMember(Property, BindingFlags.Public | BindingFlags.Static  | BindingFlags.GetProperty, null, null,null);
        }
        public void SetStaticField(string type, string Field, object Value)
        {
            Type t = asm.GetType(type,true);
            t.InvokeMember(Field, BindingFlags.Public | BindingFlags.SetField  | BindingFlags.Static | BindingFlags.OptionalParamBinding,null,null,new object[]{Value});
        }
        public object GetStaticField(string type, string Field)
        {
            Type t = asm.GetType(type,true);
            return t.InvokeMember(Field, BindingFlags.Public | BindingFlags.GetField  | BindingFlags.Static, null, null, null);
        }
        public bool ValidateType(string type, Type BaseType)
        {
            Type testtype = asm.GetType(type, true);
            // Only the immediate base type is compared, so a type two levels down, or one matched
            // only through an interface, gives false.
            if (testtype.BaseType == BaseType)
                return true;
            return false;
        }
        public Type GetType(string name)
        {
            // Like GetEnum, and unlike the other lookups, this returns null when the name is not
            // found.
            return asm.GetType(name);
        }
        public Type GetEnum(string EnumName)
        {
            Type t = asm.GetType(EnumName);
            // A missing type, or one that is not an enumeration, yields null.
            if (t == null || t.IsEnum == false)
                return null;
            return t;
        }
    }
}

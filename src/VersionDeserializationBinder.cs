/*
 * Resolves each serialized type by name against the running assembly, ignoring the assembly name
 * stored in the save file.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

/// <summary>
/// SerializationBinderクラスを継承し、
/// BindToType()をオーバーライドすると、指定したクラスのバージョンを変更できる
/// </summary>
public sealed class VersionDeserializationBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        // With either name empty it returns null, and Type.GetType also returns null for a type
        // name it cannot find.
        if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
        {
            Type typeToDeserialize = null;
            assemblyName = Assembly.GetExecutingAssembly().FullName;
            typeToDeserialize = Type.GetType(String.Format(
                "{0}, {1}", typeName, assemblyName));

            return typeToDeserialize;
        }
        return null;
    }

}

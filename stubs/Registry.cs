// Stand-in for the Windows registry, which these Linux machines lack: an in-memory
// Microsoft.Win32.Registry.CurrentUser with only the RegistryKey members StartupService calls.
// Only the test project compiles it; the Windows build uses the real registry.
using System;
using System.Collections.Generic;
namespace Microsoft.Win32 {
 public static class Registry{public static readonly RegistryKey CurrentUser=new("HKEY_CURRENT_USER",true);}
 public sealed class RegistryKey:IDisposable{
 static readonly Dictionary<string,Dictionary<string,object>> keys=new(StringComparer.OrdinalIgnoreCase);
 readonly string path;readonly bool writable;
 internal RegistryKey(string path,bool writable){this.path=path;this.writable=writable;}
 public RegistryKey? OpenSubKey(string name,bool writable=false)=>keys.ContainsKey(path+"\\"+name)?new RegistryKey(path+"\\"+name,writable):null;
 public RegistryKey CreateSubKey(string name){var k=new RegistryKey(path+"\\"+name,true);k.Values();return k;}
 public void SetValue(string name,object value)=>Writable()[name]=value;
 public object? GetValue(string name)=>Values().TryGetValue(name,out var v)?v:null;
 public void DeleteValue(string name,bool throwOnMissingValue){if(!Writable().Remove(name)&&throwOnMissingValue)throw new ArgumentException("No value named "+name);}
 public void Dispose(){}
 Dictionary<string,object> Values(){if(!keys.TryGetValue(path,out var v))keys[path]=v=new(StringComparer.OrdinalIgnoreCase);return v;}
 Dictionary<string,object> Writable()=>writable?Values():throw new UnauthorizedAccessException("Key "+path+" is not open for writing");}
}

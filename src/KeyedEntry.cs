/// <summary>
/// Base for named entries; it stores the Fnv1aHash of the name, computed once in the constructor.
/// </summary>
internal abstract class KeyedEntry {
 protected bool ata;
 protected uint kind;
 readonly uint hash;
 protected KeyedEntry(string name)
 {hash=Fnv1aHash.ComputeHash(name);}
 public uint GetHash()
 {return hash;}
}

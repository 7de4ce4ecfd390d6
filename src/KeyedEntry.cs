internal abstract class dg {
 protected bool ata;
 protected uint atb;
 readonly uint hash;
 protected dg(string name)
 {hash=Fnv1aHash.ComputeHash(name);}
 public uint GetHash()
 {return hash;}
}

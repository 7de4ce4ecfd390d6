/// <summary>
/// Keyed entry that records its kind; kind 2 also clears the inherited ata flag.
/// </summary>
internal sealed class HashedEntry : KeyedEntry {
 public HashedEntry(string name,uint kind) : base(name) { //constructor
 this.kind=kind;
 if(kind==2) ata=false;}
}

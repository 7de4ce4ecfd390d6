// Stand-in for the program's hidden strings: none is decoded here, every number gives an empty string.
internal static class StringDecoder {
 internal static string LookupString(int number)
 {return string.Empty;}
}

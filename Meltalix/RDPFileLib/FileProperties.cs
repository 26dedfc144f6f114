using System;

namespace RDPFileLib
{
    public class FileProperties
    {
        public String FilePath;
        public int FileSize;
        public DateTime DateMod;
        public Boolean IsReadonly;

        public override string ToString()
        {
            // DateMod is formatted with the current culture, so this line differs between
            // machines.
            return "Path: " + FilePath + ", Size: " + FileSize + ", DateMod: " + DateMod + ", IsReadonly: " + IsReadonly;
        }
    }
}

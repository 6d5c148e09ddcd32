/*
 * Holds one file's bytes with its file version, date and assembly version, filled by the
 * four-argument constructor or the properties. The parameterless constructor leaves the strings
 * and byte array null and FileDate at DateTime.MinValue. Each setter compares before assigning;
 * for File that is a reference comparison, so a different array with equal content is still
 * stored.
 */
using System;
using System.Reflection;

namespace LoPolis.LoPolisMain.Struct
{
    class FileToRead
    {
        private byte[] dat;
        private string fVersion; 
        private DateTime fDate;
        private string aVersion;


        public FileToRead()
        {

        }

        public FileToRead(byte[] file, string fileVersion, DateTime fileDate, string AssemblyVersion)
        {
            dat = file;
            fVersion = fileVersion;
            fDate = fileDate;
            aVersion = AssemblyVersion;
        }

        public byte[] File
        {
            get 
            {
                return dat; 
            }
            set 
            {
                if (dat == value) return;
                dat = value;
            }
        }
        public string FileVersion
        {
            get
            {
                return fVersion;
            }
            set
            {
                if (fVersion == value) return;
                fVersion = value;
            }
        }
        public DateTime FileDate
        {
            get
            {
                return fDate;
            }
            set
            {
                if (fDate == value) return;
                fDate = value;
            }
        }
        public string AssemblyVersion
        {
            get
            {
                return aVersion;
            }
            set
            {
                if (aVersion == value) return;
                aVersion = value;
            }
        }
    }
}

/*
 * Holds one string, DBVersion. With no constructor, it starts null.
 */
using System;
using SQLite.Net.Attributes;

namespace ElleZa
{
    public class Version
    {
        public string DBVersion { get; set; }
    }
}

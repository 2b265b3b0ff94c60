/*
 * Defines an attribute that takes one string argument, which its constructor discards.
 */
using System;

namespace App
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {

        }
    }
}

/*
 * Holds one named SQL argument for the IMediator calls. The constructors chain: the fullest one
 * sets Name and Value, then Type, then Size.
 */
using System;
using System.Data;

namespace Logos.Mediator
{
    /// <summary>
    /// Parameter SQL ukaza, ki se prenese na streznik.
    /// </summary>
    [Serializable]
    public class Parameter
    {
        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public Parameter(string name, SqlDbType type, object value)
            : this(name, value)
        {
            Type = type;
        }

        public Parameter(string name, SqlDbType type, int size, object value)
            : this(name, type, value)
        {
            Size = size;
        }

        public string Name { get; private set; }
        /// <summary>
        /// Type stays null and Size stays 0 when the constructor used did not set them. Only Value
        /// can change after construction.
        /// </summary>
        public SqlDbType? Type { get; private set; }
        public int Size { get; private set; }
        public object Value { get; set; }
    }
}

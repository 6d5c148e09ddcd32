/*
 * Wraps a Lorvinix remote connection so callers can run SQL text, stored procedures and table
 * queries without handling the user context. The constructor copies four identifiers from an
 * IUporab once. Every query method then puts UporabID, z1 and z2 in front of its own arguments
 * before handing them to r.DB. Alongside these sit helpers that turn a value into an SQL literal
 * and that convert between DBNull.Value, null and per-type sentinel values, so value types can
 * carry a missing column. Dispose only overwrites the copied identifiers with minimum values and
 * does not touch r.
 */
using System;
using System.Data.SqlTypes;
using System.Data;

namespace LoPolis.LoPolisMain.Struct
{
    public class DB : IDisposable
    {
        /// <summary>
        /// Held by reference from the constructor, not created here; every query in this class goes
        /// through its DB member.
        /// </summary>
        Lorvinix.Remoting.Remote r;

        /// <summary>
        /// UporabID, z1 and z2 are copied once in GetUp and sent as the first three arguments of
        /// every remote call; after Dispose they hold their type's MinValue.
        /// </summary>
        private int UporabID;
        private long z1;
        private long z2;
        /// <summary>
        /// Comes from UstanovaID and is only exposed through KeyUID; it is never sent with a query.
        /// </summary>
        private int keyUID;

        public int KeyUID
        {
            get { return keyUID; }
        }
        public int UpID
        {
            get { return UporabID; }
        }
        public DB(Lorvinix.Remoting.Remote Rem, Logos.Mediator.IUporab IUporab)
        {
            r = Rem;
            // Values are copied here, so later changes on the IUporab object do not reach this
            // instance; a null IUporab throws inside GetUp when its properties are read.
            GetUp(IUporab);
        }

        /// <summary>
        /// Every overload passes its arguments straight to r.DB. Service errors reach the caller.
        /// </summary>
        public Object Scalar(String CommandText, params Logos.Mediator.Parameter[] parameters)
        {
            return r.DB.Scalar(UporabID, z1, z2, CommandText, parameters);
        }

        /// <summary>
        /// A call with exactly one Parameter binds here rather than to the params overload, because
        /// C# prefers the normal form over the expanded params form.
        /// </summary>
        public Object Scalar(String CommandText, Logos.Mediator.Parameter parameter)
        {
            return r.DB.Scalar(UporabID, z1, z2, CommandText, parameter);
        }

        public Object Scalar(String CommandText)
        {
            return r.DB.Scalar(UporabID, z1, z2, CommandText);
        }

        public int Execute(String CommandText, params Logos.Mediator.Parameter[] parameters)
        {
            return r.DB.Execute(UporabID, z1, z2, CommandText, parameters);
        }

        public int Execute(String CommandText, Logos.Mediator.Parameter parameter)
        {
            return r.DB.Execute(UporabID, z1, z2, CommandText, parameter);
        }

        public int Execute(String CommandText)
        {
            return r.DB.Execute(UporabID, z1, z2, CommandText);
        }
        #region **Procedures**
        /// <summary>
        /// Because the array is passed by ref, whatever r.DB.ExecuteProcedure assigns to it reaches
        /// the caller's variable.
        /// </summary>
        public int ExecuteProcedure(String ProcedureName, Logos.Mediator.Parameter[] inputParameters, ref Logos.Mediator.Parameter[] outputParameters)
        {
            return r.DB.ExecuteProcedure(UporabID, z1, z2, ProcedureName, inputParameters, ref outputParameters);
        }

        public int ExecuteProcedure(String ProcedureName, Logos.Mediator.Parameter inputParameter, ref Logos.Mediator.Parameter[] outputParameters)
        {
            return r.DB.ExecuteProcedure(UporabID, z1, z2, ProcedureName, inputParameter, ref outputParameters);
        }

        /// <summary>
        /// These string-based overloads return the service's string array instead of an int.
        /// </summary>
        public string[] ExecuteProcedure(String ProcedureName, string[] inputParameters)
        {
            return r.DB.ExecuteProcedure(UporabID, z1, z2, ProcedureName, inputParameters);
        }

        public string[] ExecuteProcedure(String ProcedureName, string inputParameters)
        {
            return r.DB.ExecuteProcedure(UporabID, z1, z2, ProcedureName, inputParameters);
        }
        #endregion
        #region **Data Table**
        public DataTable GetDataTable(String CommandText, Logos.Mediator.Parameter[] parameters, String TableName)
        {
            return r.DB.GetDataTable(UporabID, z1, z2, CommandText, parameters, TableName);
        }

        public DataTable GetDataTable(String CommandText, Logos.Mediator.Parameter parameter, String TableName)
        {
            return r.DB.GetDataTable(UporabID, z1, z2, CommandText, parameter, TableName);
        }

        public DataTable GetDataTable(String CommandText, params Logos.Mediator.Parameter[] parameters)
        {
            return r.DB.GetDataTable(UporabID, z1, z2, CommandText, parameters);
        }

        public DataTable GetDataTable(String CommandText, Logos.Mediator.Parameter parameter)
        {
            return r.DB.GetDataTable(UporabID, z1, z2, CommandText, parameter);
        }

        /// <summary>
        /// A call such as GetDataTable(sql, "Orders") binds here and not to the params overload,
        /// since a string is not a Parameter.
        /// </summary>
        public DataTable GetDataTable(String CommandText, String TableName)
        {
            return r.DB.GetDataTable(UporabID, z1, z2, CommandText, TableName);
        }

        public DataTable GetDataTable(String CommandText)
        {
            return r.DB.GetDataTable(UporabID, z1, z2, CommandText);
        }

        public DataTable GetDataTableSchema(String CommandText, String TableName)
        {
            return r.DB.GetDataTableSchema(UporabID, z1, z2, CommandText, TableName);
        }

        public DataTable GetDataTableSchema(String CommandText)
        {
            return r.DB.GetDataTableSchema(UporabID, z1, z2, CommandText);
        }
        #endregion
        private void GetUp(Logos.Mediator.IUporab Uporab)
        {
            this.UporabID = Uporab.UporabID;
            this.z1 = Uporab.Z1;
            this.z2 = Uporab.Z2;
            this.keyUID = Uporab.UstanovaID;
        }

        /// <summary>
        /// Builds a literal by the value's runtime type name. Strings are trimmed and each single
        /// quote is doubled, so " it's " becomes 'it''s'. Dates are quoted in the current culture's
        /// default format, booleans become a bare 1 or 0, and DBNull.Value becomes unquoted NULL.
        /// Any other type is written through its ToString without quotes.
        /// </summary>
        public String GetSqlStr(Object val)
        {
            String valStr, quote;

            // GetType runs before the DBNull check, so val must not be null.
            Type valType = val.GetType();

            quote = "";
            if (val != System.DBNull.Value)
            {
                switch (valType.FullName)
                {
                    case "System.String":
                        quote = "'";
                        valStr = ((String)val).Trim().Replace("'", "''");
                        break;
                    case "System.DateTime":
                        quote = "'";
                        valStr = ((DateTime)val).ToString();
                        break;
                    case "System.Decimal":
                        // Written with the invariant culture, so 1234,5 becomes 1234.5 whatever the
                        // current culture.
                        valStr = ((Decimal)val).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "System.Boolean":
                        // Convert.ToInt16 maps true to 1 and false to 0, so the literal is an
                        // unquoted number.
                        valStr = Convert.ToInt16((Boolean)val).ToString();
                        break;
                    default:
                        valStr = val.ToString();
                        break;
                }
            }
            else
            {
                valStr = "NULL";
            }
            // For DBNull.Value, quote is still empty here, so the result is the bare word NULL.
            return quote + valStr + quote;

        }

        /// <summary>
        /// Use this function on a field of a data row when it returns DBNull.Value to retrieve the correct nullable datatype
        /// </summary>
        /// <param name="value">Value to check for DBNull</param>
        /// <returns>Null if DBNull.Value is passed in</returns>
        public Object ConvertDBNullToNull(Object value)
        {
            // Compares against the DBNull.Value singleton; any other value, null included, comes
            // back unchanged.
            if (value == System.DBNull.Value)
            {
                return null;
            }
            return value;
        }

        /// <summary>
        /// Use this function to get a DBNull value for a parameter set to null
        /// </summary>
        /// <param name="value">Value to check for null</param>
        /// <returns>DBNull if Null is passed in</returns>
        public Object ConvertNullToDBNull(Object value)
        {
            if (value == null)
            {
                return System.DBNull.Value;
            }
            return value;
        }

        /// <summary>
        /// Reverses the two-argument overload. Null, and any value equal to its type's sentinel,
        /// becomes DBNull.Value. The sentinel is 0 for Byte and MinValue for Int16, Int32, Int64,
        /// Single, Decimal and DateTime. For example, an Int32 column read as DBNull becomes
        /// Int32.MinValue there and turns back into DBNull.Value here. Booleans are never
        /// converted, and strings, byte arrays and unlisted types pass through.
        /// </summary>
        public Object ReplaceDBNullValue(Object value)
        {
            if (value == null)
            {
                return System.DBNull.Value;
            }

            switch (value.GetType().FullName)
            {
                case "System.String":
                case "System.Byte[]":
                case "System.Object":
                    if (value == null)
                        return System.DBNull.Value;
                    else
                        return value;
                case "System.Byte":
                    // Any Byte equal to 0 is treated as missing, including a zero that was really
                    // stored.
                    if ((Byte)value == (Byte)0)
                        return System.DBNull.Value;
                    else
                        return value;
                case "System.Int16":
                    if ((Int16)value == System.Int16.MinValue)
                        return System.DBNull.Value;
                    else
                        return value;
                case "System.Int32":
                    if ((Int32)value == System.Int32.MinValue)
                        return System.DBNull.Value;
                    else
                        return value;
                case "System.Int64":
                    if ((Int64)value == System.Int64.MinValue)
                        return System.DBNull.Value;
                    else
                        return value;
                case "System.Single":
                    if ((Single)value == System.Single.MinValue)
                        return System.DBNull.Value;
                    else
                        return value;
                case "System.Decimal":
                    if ((Decimal)value == System.Decimal.MinValue)
                        return System.DBNull.Value;
                    else
                        return value;
                case "System.Boolean":
                    return value;
                case "System.DateTime":
                    if ((DateTime)value == System.DateTime.MinValue)
                        return System.DBNull.Value;
                    else
                        return value;
                default:
                    return value;
            }
        }

        /// <summary>
        /// Turns DBNull.Value into a typed sentinel chosen by type.FullName and returns every other
        /// value unchanged. A nullable type such as Int32? has a FullName that matches no case, so
        /// it falls to default and gets null.
        /// </summary>
        public Object ReplaceDBNullValue(Object value, System.Type type)
        {
            if (value == System.DBNull.Value)
            {
                switch (type.FullName)
                {
                    case "System.String":
                        return (System.String)null;
                    case "System.Byte[]":
                        return (System.Byte[])null;
                    case "System.Object":
                        return (Object)null;
                    case "System.Byte":
                        return (Byte)0;
                    case "System.Int16":
                        return (Int16)System.Int16.MinValue;
                    case "System.Int32":
                        return (Int32)System.Int32.MinValue;
                    case "System.Int64":
                        return (Int64)System.Int64.MinValue;
                    case "System.Single":
                        return (Single)System.Single.MinValue;
                    case "System.Decimal":
                        return (Decimal)System.Decimal.MinValue;
                    case "System.Boolean":
                        // On the way back, the one-argument overload never turns a Boolean into
                        // DBNull, so a false produced here stays false.
                        return (Boolean)false;
                    case "System.DateTime":
                        return (DateTime)System.DateTime.MinValue;
                    default:
                        return (Object)null;
                }
            }

            return value;
        }
        /// <summary>
        /// Only invalidates the copied identifiers; r is left as is, and calls made afterwards
        /// still go to r.DB, now with MinValue arguments.
        /// </summary>
        public void Dispose()
        {
            UporabID = System.Int32.MinValue;
            z1 = z2 = System.Int64.MinValue;
            keyUID = System.Int32.MinValue;
        }
    }
}

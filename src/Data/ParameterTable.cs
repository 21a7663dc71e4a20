/*
 * Reads the first Parametro row, or null when the table is empty, and writes a changed row back by
 * primary key through App.Database.
 */
using System.Linq;

using VeldaRa.Model;

namespace VeldaRa.Data
{
    public class ParameterTable
    {
        public ParameterTable()
        {
        }
        public Parameter GetParameterList() 
        {
            return App.Database._database.Table<Parameter>().FirstOrDefault();
        }
        public int UptadeParameter(Parameter _parameter)
        {
            return App.Database._database.Update(_parameter);
        }
    }
}

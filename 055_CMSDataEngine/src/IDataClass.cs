using System.Data;

using CMS.SettingsProvider;

namespace CMS.DataEngine
{
    /// <summary>
    /// One row of a class (a table named by the class definitions) with its database operations.
    /// </summary>
    public interface IDataClass
    {
        GeneralConnection Connection { get; set; }

        DataRow DataRow { get; }

        string[] ColumnNames { get; }

        bool ContainsColumn(string columnName);

        bool TryGetValue(string columnName, out object value);

        bool SetValue(string columnName, object value);

        bool ItemChanged(string columnName);

        void Insert();

        void Update();

        void Delete(bool preserveData);

        IDataClass Clone();
    }
}

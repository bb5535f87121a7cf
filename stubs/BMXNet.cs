// Stand-in for the broker session to the clinical database server (GalvoZa.BMXNet). The server
// cannot be had; this one answers from a data file: a DataSet XML with its schema, one table per
// server file (PATIENT, ASQ, ASQ CUTOFF), each with its primary key. Saving writes the file back.
using System;
using System.Data;

namespace GalvoZa.BMXNet
{
    /// <summary>Implemented by a plug-in that the host hands its broker session.</summary>
    public interface BMXNetConsumer
    {
        BMXNetSession Bmx { get; set; }
    }

    public class BMXNetSession
    {
        private string _dataFile;
        private DataSet _data = new DataSet();

        /// <param name="dataFile">The data file that plays the server's database.</param>
        public BMXNetSession(string dataFile)
        {
            this._dataFile = dataFile;
            this._data.ReadXml(dataFile, XmlReadMode.ReadSchema);
        }

        /// <summary>
        /// Answers "FILE^FIELD^VALUE" with a copy of the rows of FILE whose FIELD is VALUE, and
        /// "FILE" alone with all its rows. The copy keeps the file's columns and key.
        /// </summary>
        public DataTable TableFromCommand(string aCommand)
        {
            string[] parts = aCommand.Split('^');
            DataTable file = this._data.Tables[parts[0]];
            if (file == null)
            {
                throw new ArgumentException("No such file: " + parts[0]);
            }
            DataTable answer = file.Clone();
            foreach (DataRow row in file.Rows)
            {
                if (parts.Length < 3 || row[parts[1]].ToString() == parts[2])
                {
                    answer.ImportRow(row);
                }
            }
            answer.AcceptChanges();
            return answer;
        }

        /// <summary>
        /// Merges the added and changed rows of aTable into the file of the same name, matching
        /// rows by the file's primary key, and writes the data file.
        /// </summary>
        public void SaveChanges(DataTable aTable)
        {
            DataTable file = this._data.Tables[aTable.TableName];
            if (file == null)
            {
                throw new ArgumentException("No such file: " + aTable.TableName);
            }
            foreach (DataRow row in aTable.Rows)
            {
                if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                {
                    object[] key = new object[file.PrimaryKey.Length];
                    for (int i = 0; i < key.Length; i++)
                    {
                        key[i] = row[file.PrimaryKey[i].ColumnName];
                    }
                    DataRow stored = file.Rows.Find(key);
                    if (stored == null)
                    {
                        file.Rows.Add(row.ItemArray);
                    }
                    else
                    {
                        stored.ItemArray = row.ItemArray;
                    }
                }
            }
            this._data.AcceptChanges();
            this._data.WriteXml(this._dataFile, XmlWriteMode.WriteSchema);
        }
    }
}

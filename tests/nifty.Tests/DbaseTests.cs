using System;
using nifty;
using Xunit;

namespace nifty.Tests
{
    // Needs the MariaDB that .ci/run starts: database niftytest, user nifty/nifty on 127.0.0.1.
    [Collection("db")]
    public class DbaseTests
    {
        internal static Dbase Connect()
        {
            var d = new Dbase();
            d.setconnector("127.0.0.1", "3306", "nifty", "nifty", "niftytest");
            return d;
        }

        internal static Dbase MakeTable(string name)
        {
            var d = Connect();
            d.droptable(name);
            Assert.Equal(0, d.createtable(name, "id INT AUTO_INCREMENT PRIMARY KEY, name TEXT, qty INT, data BLOB"));
            return d;
        }

        private static int Insert(Dbase d, string table, string name, int qty)
        {
            d.dbbuilderclear();
            d.dbinsertbuilder("name", "TEXT", name);
            d.dbinsertbuilder("qty", "INT", qty.ToString());
            return (int)d.doinsertdb(table);
        }

        [Fact]
        public void InsertThenReadItemsSumsRowsAndTables()
        {
            var d = MakeTable("t_read");
            d.dbbuilderclear();
            d.dbinsertbuilder("name", "TEXT", "O'Brien");
            d.dbinsertbuilder("qty", "INT", "");
            d.dbinsertbuilder("data", "BLOB", new byte[] { 1, 2, 3 });
            Assert.Equal(1, d.doinsertdb("t_read"));
            Assert.Equal(2, Insert(d, "t_read", "beta", 5));

            Assert.Equal("O'Brien", d.getitemfromdb("t_read", "id▌1", "", "name"));
            Assert.Equal("0", d.getitemfromdb("t_read", "id▌1", "", "qty"));
            Assert.Equal("beta", d.getitemfromdb("t_read", "", "id▌desc", "name"));
            Assert.Equal(new byte[] { 1, 2, 3 }, d.GetBytesFromDb("t_read", "id=1", "", "data"));
            Assert.Equal("5", d.getitemsumfromdb("t_read", "", "", "qty"));
            Assert.Equal("1▌O'Brien█2▌beta", d.getrowsfromdb("select * from t_read order by id", "id,name"));
            Assert.Equal("2▌beta", d.getrowsfromdb("t_read", "id▌2", "", "1", "id█name"));
            var t = d.gettablefromdb("select name, qty from t_read order by id", "name,qty");
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal("beta", t.Rows[1]["name"]);
            d.droptable("t_read");
        }

        [Fact]
        public void UpdateDeleteClearAndDrop()
        {
            var d = MakeTable("t_write");
            Insert(d, "t_write", "a", 1);
            Insert(d, "t_write", "b", 2);
            d.dbbuilderclear();
            d.dbinsertbuilder("name", "TEXT", "a2");
            d.dbinsertbuilder("qty", "INT", "");
            d.dbkeybuilder("id", "1");
            d.doupdatedb("t_write");
            Assert.Equal("a2▌0", d.getrowsfromdb("select * from t_write where id=1", "name,qty"));
            d.setStringitemindb("t_write", "id=2", "name", "b'2");
            d.setDecitemindb("t_write", "id=2", "qty", "7");
            Assert.Equal("b'2▌7", d.getrowsfromdb("select * from t_write where id=2", "name,qty"));
            d.deletedb("t_write", "id▌1");
            Assert.Equal("2", d.getrowsfromdb("select * from t_write", "id"));
            d.cleardb("t_write");
            Assert.Equal("", d.getrowsfromdb("select * from t_write", "id"));
            Assert.Equal(0, d.droptable("t_write"));
        }

        [Fact]
        public void UpdateStoresAStringColumnAndABlob()
        {
            var d = MakeTable("t_blob");
            Insert(d, "t_blob", "a", 1);
            d.dbbuilderclear();
            d.dbinsertbuilder("name", "S", "a b");
            d.dbinsertbuilder("data", "BLOB", new byte[] { 4, 5 });
            d.dbkeybuilder("id", "1");
            d.doupdatedb("t_blob");
            Assert.Equal("a b", d.getitemfromdb("t_blob", "id▌1", "", "name"));
            Assert.Equal(new byte[] { 4, 5 }, d.GetBytesFromDb("t_blob", "id=1", "", "data"));
            d.droptable("t_blob");
        }

        [Fact]
        public void FailuresReturnMinusOneOrEmptyInsteadOfThrowing()
        {
            var d = MakeTable("t_fail");
            Assert.Equal(-1, d.createtable("t_fail", "id INT"));
            Assert.Equal(0, d.droptable("t_fail"));
            Assert.Equal(-1, d.droptable("t_fail"));
            Assert.Equal("", d.getitemfromdb("t_fail", "", "", "id"));
            Assert.Equal(0, Insert(d, "t_fail", "x", 1));
            var off = new Dbase();
            off.setconnector("127.0.0.1", "1", "nifty", "nifty", "niftytest");
            Assert.Equal("", off.getrowsfromdb("select 1", "1"));
            Assert.Null(off.GetBytesFromDb("t_fail", "", "", "data"));
        }

        [Fact]
        public void ResultsStringBecomesATable()
        {
            var t = new Dbase().gettablefromresults("1▌a█2▌b█3▌c");
            Assert.Equal(3, t.Rows.Count);
            Assert.Equal(2, t.Columns.Count);
            Assert.Equal("c", t.Rows[2][1]);
            Assert.Equal("it''s", new Dbase().EscapeQuote("it's"));
        }
    }
}

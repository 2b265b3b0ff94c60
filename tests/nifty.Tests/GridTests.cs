using MetroFramework.Controls;
using nifty;
using Xunit;

namespace nifty.Tests
{
    [Collection("db")]
    public class GridTests
    {
        [Fact]
        public void FillShowsRowsAndBlanksStaleCells()
        {
            var d = DbaseTests.MakeTable("t_grid");
            d.dbbuilderclear(); d.dbinsertbuilder("name", "TEXT", "first"); d.doinsertdb("t_grid");
            d.dbbuilderclear(); d.dbinsertbuilder("name", "TEXT", "second"); d.doinsertdb("t_grid");
            var g = new grid();
            g.setconnector("127.0.0.1", "3306", "nifty", "nifty", "niftytest");
            using (var mg = new MetroGrid { ColumnCount = 2, AllowUserToAddRows = false })
            {
                var h = mg.Handle;
                g.fill("select id, name from t_grid order by id", h, "id█name", 4);
                Assert.Equal(4, mg.RowCount);
                Assert.Equal("second", mg[1, 1].Value);
                Assert.Equal("", mg[1, 3].Value);

                d.cleardb("t_grid");
                d.dbbuilderclear(); d.dbinsertbuilder("name", "TEXT", "only"); d.doinsertdb("t_grid");
                g.fill("select id, name from t_grid", h, "id█name", 4);
                Assert.Equal("only", mg[1, 0].Value);
                Assert.Equal("", mg[1, 1].Value);

                // The table form: one row back has no row separator, so the grid is left as it was.
                g.fill("t_grid", "", "", "", h, "id█name");
                Assert.Equal("only", mg[1, 0].Value);
            }
            d.droptable("t_grid");
        }

        [Fact]
        public void TableFillShowsEveryRow()
        {
            var d = DbaseTests.MakeTable("t_grid2");
            d.dbbuilderclear(); d.dbinsertbuilder("name", "TEXT", "first"); d.doinsertdb("t_grid2");
            d.dbbuilderclear(); d.dbinsertbuilder("name", "TEXT", "second"); d.doinsertdb("t_grid2");
            var g = new grid();
            g.setconnector("127.0.0.1", "3306", "nifty", "nifty", "niftytest");
            using (var mg = new MetroGrid { ColumnCount = 2, AllowUserToAddRows = false })
            {
                g.fill("t_grid2", "", "id▌asc", "", mg.Handle, "id█name");
                Assert.Equal(2, mg.RowCount);
                Assert.Equal("first", mg[1, 0].Value);
                Assert.Equal("second", mg[1, 1].Value);
            }
            d.droptable("t_grid2");
        }
    }
}

/*
 * Base class whose subclasses obtain a SqlSugarClient by delegating to DataManager.GetDb.
 */
using SqlSugar;


namespace LineData
{
    public class DataBase
    {
        protected static SqlSugarClient GetDb()
        {
            return DataManager.GetDb();
        }
    }
}

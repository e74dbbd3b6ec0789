namespace DevLib.Utilities
{
    public static class FuncHelper
    {
        public static T GetFuncResult<T>(IAsyncResult asyncResult)
        {
            return ((Task<T>)asyncResult).GetAwaiter().GetResult();
        }
    }
}

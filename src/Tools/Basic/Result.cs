/*
 * Pairs a Success or Failure outcome with a typed payload from service calls.
 */
namespace Braletor.Goujianwu.Tools.Basic
{
    public enum Result
    {
        /// <summary>
        /// As the zero value, Success is what a new ResultData holds until Result is set.
        /// </summary>
        Success,
        Failure,
    }

    public class ResultData<T>
    {
        public Result Result { get; set; }

        public T Data { get; set; }
    }
}

// Stand-in for Stan's Assets' SA.Common.Models.Result: the outcome of a native call, succeeded or not.
namespace SA.Common.Models
{
    public class Result
    {
        private readonly bool _IsSucceeded;

        // A succeeded result.
        public Result() : this(true)
        {
        }

        public Result(bool isSucceeded)
        {
            _IsSucceeded = isSucceeded;
        }

        public bool IsSucceeded
        {
            get { return _IsSucceeded; }
        }
    }
}

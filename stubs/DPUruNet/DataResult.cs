// Stands in for DPUruNet.DataResult<T> of the fingerprint reader SDK: a result code and, on
// success, the data made.

namespace DPUruNet
{
    public class DataResult<T>
    {
        public DataResult(Constants.ResultCode resultCode, T data)
        {
            ResultCode = resultCode;
            Data = data;
        }

        public Constants.ResultCode ResultCode { get; }

        public T Data { get; }
    }
}

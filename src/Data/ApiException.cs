using System;

namespace Zalnetor.Upgrader.Data
{
    /// <summary>The upgrade service answered with an error; Message is the service's own.</summary>
    public class ApiException : Exception
    {
        public ApiException(string message) : base(message)
        {
        }
    }
}

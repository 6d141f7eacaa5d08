namespace LinkValidatorHost
{
    // The host's part of the role runtime: creates the worker role and starts it.
    class Program
    {
        static void Main(string[] args)
        {
            new LinkValidator.WorkerRole().Start();
        }
    }
}

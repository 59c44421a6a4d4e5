namespace MSPAINT { static class Program { static void Main(string[] args) { } } }

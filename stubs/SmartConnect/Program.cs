namespace SmartConnect { static class Program { static void Main(string[] args) { } } }

namespace pjsua { static class Program { static void Main(string[] args) { } } }

namespace ZTApps { static class Program { static void Main() { } } }

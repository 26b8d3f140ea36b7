namespace JoeBlogs { public class WordPressWrapper {} }

using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AltaVo.Models;

namespace AltaVo.Services;

/// <summary>
/// Runs MySQL setup scripts one statement at a time, reads a database name from a script, and drops
/// a project database.
/// </summary>
public class SqlScriptRunner
{
    public delegate void LogHandler(string message);

    /// <summary>
    /// A failing statement is logged and skipped, so this still returns true; false only means the
    /// file is missing or the connection or read failed.
    /// </summary>
    public static bool RunScript(AppConfig config, string scriptFilePath, LogHandler log)
    {
        try
        {
            if (!File.Exists(scriptFilePath))
            {
                log("[ERROR] SQL script file not found at: " + scriptFilePath);
                return false;
            }

            // Đọc nội dung kịch bản SQL từ file có sẵn
            string script = File.ReadAllText(scriptFilePath);
            log($"[DB] SQL file read successfully. Length: {script.Length} character(s).");

            // Phân tách thành các câu lệnh SQL nguyên bản
            var statements = ParseMySqlScript(script);
            // An empty or comment-only script counts as success without opening a connection.
            if (statements.Count == 0)
            {
                log("[WARNING] No SQL statement detected in script file.");
                return true;
            }

            // Kết nối và thực thi trực tiếp trên MySQL Server
            using (var connection = new MySqlConnection(config.GetConnectionString()))
            {
                connection.Open();
                log("[DB] Connected to MySQL Server.");

                int executed = 0;
                foreach (var statement in statements)
                {
                    // Statements are already trimmed and non-empty after parsing, so this skip
                    // should not trigger.
                    if (string.IsNullOrWhiteSpace(statement)) continue;

                    try
                    {
                        using (var cmd = new MySqlCommand(statement, connection))
                        {
                            cmd.ExecuteNonQuery();
                            executed++;
                        }
                    }
                    catch (Exception ex)
                    {
                        log($"[SQL EXECUTION ERROR] Error executing command: {ex.Message}");
                        // Logs at most the first 100 characters; a 30-character statement is
                        // printed whole, followed by "...".
                        log($"[FAILED COMMAND]: {statement.Substring(0, Math.Min(100, statement.Length))}...");
                    }
                }
                log($"[DB] Successfully executed {executed}/{statements.Count} statement(s) directly from SQL script.");
            }

            return true;
        }
        catch (Exception ex)
        {
            log($"[DB SYSTEM ERROR] {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Trims every statement from the splitter and drops any that are empty.
    /// </summary>
    private static List<string> ParseMySqlScript(string script)
    {
        var statements = SplitMySqlStatements(script);
        var result = new List<string>();

        foreach (var raw in statements)
        {
            string trimmed = raw.Trim();
            if (!string.IsNullOrWhiteSpace(trimmed))
            {
                result.Add(trimmed);
            }
        }

        return result;
    }

    /// <summary>
    /// Trình phân tích cú pháp SQL MySQL (State-Machine Parser). 
    /// Tách kịch bản thành các câu lệnh tại dấu chấm phẩy, bỏ qua chú thích và các dấu chấm phẩy nằm trong chuỗi ký tự hoặc định danh.
    /// </summary>
    private static List<string> SplitMySqlStatements(string sqlScript)
    {
        // Splitting only happens on a semicolon outside quotes, double quotes and backticks. A
        // DELIMITER line is treated as plain text, so a procedure body is split at its inner
        // semicolons.
        var statements = new List<string>();
        var currentStatement = new StringBuilder();
        
        bool inSingleQuotes = false;
        bool inDoubleQuotes = false;
        bool inBackticks = false;
        bool inLineComment = false;
        bool inMultiComment = false;

        for (int i = 0; i < sqlScript.Length; i++)
        {
            char c = sqlScript[i];
            char nextChar = (i + 1 < sqlScript.Length) ? sqlScript[i + 1] : '\0';

            // 1. Xử lý Dòng bình luận (-- hoặc #)
            if (inLineComment)
            {
                // The newline that ends a comment is kept, so the text on either side stays on
                // separate lines.
                if (c == '\n' || c == '\r')
                {
                    inLineComment = false;
                    currentStatement.Append(c);
                }
                continue;
            }

            // 2. Xử lý Khối bình luận (/* ... */)
            if (inMultiComment)
            {
                // An unclosed block comment swallows the rest of the script.
                if (c == '*' && nextChar == '/')
                {
                    inMultiComment = false;
                    i++; // Bỏ qua thẻ đóng
                }
                continue;
            }

            // 3. Phát hiện Bình luận (khi không bên trong chuỗi ký tự)
            if (!inSingleQuotes && !inDoubleQuotes && !inBackticks)
            {
                // Any "--" starts a comment, even without the whitespace MySQL requires after it,
                // so "a--b" loses everything after "a".
                if (c == '-' && nextChar == '-')
                {
                    inLineComment = true;
                    i++; // Skip second '-'
                    continue;
                }
                // The comment check runs before the quote handling below, so a "#" or "--" inside
                // a string does not start a comment.
                if (c == '#')
                {
                    inLineComment = true;
                    continue;
                }
                if (c == '/' && nextChar == '*')
                {
                    inMultiComment = true;
                    i++; // Skip '*'
                    continue;
                }
            }

            // 4. Xử lý Chuỗi ký tự và Định danh bao bọc
            if (c == '\'' && !inDoubleQuotes && !inBackticks)
            {
                // Kiểm tra xem ký tự nháy đơn có bị escape bởi '\' hay không
                bool isEscaped = false;
                int slashCount = 0;
                // Counts the backslashes right before the quote. With an odd count the quote is
                // escaped: one backslash before a quote is escaped, two are not. A doubled quote
                // '' toggles the state twice and ends up inside the string.
                for (int j = i - 1; j >= 0 && sqlScript[j] == '\\'; j--)
                {
                    slashCount++;
                }
                if (slashCount % 2 != 0) isEscaped = true;

                if (!isEscaped)
                {
                    inSingleQuotes = !inSingleQuotes;
                }
            }
            else if (c == '\"' && !inSingleQuotes && !inBackticks)
            {
                bool isEscaped = false;
                int slashCount = 0;
                for (int j = i - 1; j >= 0 && sqlScript[j] == '\\'; j--)
                {
                    slashCount++;
                }
                if (slashCount % 2 != 0) isEscaped = true;

                if (!isEscaped)
                {
                    inDoubleQuotes = !inDoubleQuotes;
                }
            }
            else if (c == '`' && !inSingleQuotes && !inDoubleQuotes)
            {
                // Backticks have no escape handling, so a doubled `` closes the identifier and
                // reopens it.
                inBackticks = !inBackticks;
            }
            // 5. Phân tách câu lệnh tại dấu chấm phẩy (;)
            if (c == ';' && !inSingleQuotes && !inDoubleQuotes && !inBackticks)
            {
                // Câu lệnh hoàn chỉnh
                string st = currentStatement.ToString().Trim();
                if (!string.IsNullOrEmpty(st))
                {
                    statements.Add(st);
                }
                currentStatement.Clear();
            }
            else
            {
                currentStatement.Append(c);
            }
        }

        // Thêm câu lệnh cuối cùng nếu có (phòng trường hợp thiếu dấu ;)
        string lastStatement = currentStatement.ToString().Trim();
        if (!string.IsNullOrEmpty(lastStatement))
        {
            statements.Add(lastStatement);
        }

        return statements;
    }

    /// <summary>
    /// Opens and closes one connection; the out message holds the server version or the exception
    /// text.
    /// </summary>
    public static bool TestConnection(AppConfig config, out string message)
    {
        try
        {
            using (var connection = new MySqlConnection(config.GetConnectionString()))
            {
                connection.Open();
                message = "MySQL Server connection succeeded. Version: " + connection.ServerVersion;
                return true;
            }
        }
        catch (Exception ex)
        {
            message = ex.Message;
            return false;
        }
    }

    /// <summary>
    /// Bóc tách tên cơ sở dữ liệu từ nội dung câu lệnh SQL kịch bản (hỗ trợ tên có hoặc không có dấu huyền `).
    /// </summary>
    public static string ParseDatabaseName(string scriptContent)
    {
        // Returns the first CREATE DATABASE match if there is one; only when none exists does it
        // look for USE. Text inside comments and strings is searched too.
        if (string.IsNullOrEmpty(scriptContent)) return string.Empty;

        // Khớp 'CREATE DATABASE [IF NOT EXISTS] `name`' or 'CREATE DATABASE [IF NOT EXISTS] name'
        var createMatch = System.Text.RegularExpressions.Regex.Match(
            scriptContent, 
            @"CREATE\s+DATABASE\s+(?:IF\s+NOT\s+EXISTS\s+)?`?([a-zA-Z0-9_-]+)`?", 
            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (createMatch.Success)
        {
            return createMatch.Groups[1].Value;
        }

        // Khớp 'USE `name`' or 'USE name'
        var useMatch = System.Text.RegularExpressions.Regex.Match(
            scriptContent, 
            @"\bUSE\s+`?([a-zA-Z0-9_-]+)`?", 
            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (useMatch.Success)
        {
            return useMatch.Groups[1].Value;
        }

        return string.Empty;
    }

    /// <summary>
    /// Xóa cơ sở dữ liệu vật lý trên MySQL Server.
    /// </summary>
    public static bool DropDatabase(AppConfig config, string dbName, LogHandler log)
    {
        try
        {
            // An empty name is treated as nothing to drop and reports success.
            if (string.IsNullOrWhiteSpace(dbName)) return true;

            log($"[DB] Connecting to MySQL Server to drop database '{dbName}'...");
            using (var connection = new MySqlConnection(config.GetConnectionString()))
            {
                connection.Open();
                // Doubling backticks keeps the name inside a single quoted identifier.
                string quotedName = dbName.Replace("`", "``");
                using (var cmd = new MySqlCommand($"DROP DATABASE IF EXISTS `{quotedName}`;", connection))
                {
                    cmd.ExecuteNonQuery();
                }
                log($"[DB] Database '{dbName}' dropped successfully.");
            }
            return true;
        }
        catch (Exception ex)
        {
            log($"[DB ERROR] Cannot drop database '{dbName}': {ex.Message}");
            return false;
        }
    }
}

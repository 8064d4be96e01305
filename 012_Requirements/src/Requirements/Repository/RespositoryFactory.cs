/*
 * Maps a repository type name to an implementation. Only the exact, case-sensitive FileSystem
 * builds a FileSystemRepository over the path; anything else, null included, throws.
 */
using System;
using Requirements.Repository.FileSystem;

namespace Requirements.Repository
{
    public class RespositoryFactory
    {
        public static Repository GetRepository(string type, string path)
        {
            switch (type)
            {
                case "FileSystem":
                    return new FileSystemRepository(path);
                
                default:
                    throw new Exception("Cannot create repository. Invalid Repository type provided: " + type);
            }
        }
    }
}

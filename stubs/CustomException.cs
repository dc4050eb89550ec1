// Stand-in for the maker's own shared library DALTATO, which no package registry serves:
// only the exception type that the services throw, carrying their message.
namespace DALTATO.Exceptions;

public class CustomException : Exception
{
    public CustomException(string message) : base(message)
    {
    }
}

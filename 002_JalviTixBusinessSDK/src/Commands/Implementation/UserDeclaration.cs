/*
 * Plain holder pairing a question's text with a true-or-false answer.
 */
namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class UserDeclaration:IUserDeclaration
    {
        public string Question { get; set; }

        public bool Answer { get; set; }
    }
}

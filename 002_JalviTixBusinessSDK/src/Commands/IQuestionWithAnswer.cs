namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// One declaration question with its yes/no answer. AQId identifies the question.
    /// </summary>
    public interface IQuestionWithAnswer
    {
        /// <summary>
        /// Id Number
        /// </summary>
        int AQId { get; set; }

        /// <summary>
        /// Question
        /// </summary>
        string Question { get; set; }        

        /// <summary>
        /// Answer
        /// True or False
        /// </summary>
        bool Answer { get; set; }
    }
}

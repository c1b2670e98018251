/*
 * Plain data holder for one attestation question: its id, its text and its boolean answer, filled
 * by AttestationDetails.Deserialize_QuestionWithAnswer.
 */
namespace JalviTix.Business.SDK.Commands.Implementation
{
    class QuestionWithAnswer :IQuestionWithAnswer
    {
        public int AQId
        {
            get;
            set;
        }

        public string Question
        {
            get;
            set;
        }

        public bool Answer
        {
            get;
            set;
        }
    }
}

/// <summary>
/// Flush is 0 and therefore the default mode; Add is 1.
/// </summary>
public enum TTSQueueMode
{
	Flush, // Interrupts the tranmission and tranmits the text immediately
	Add // Add it to the buffer after completion of the current task
}

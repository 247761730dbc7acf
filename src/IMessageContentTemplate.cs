/*
 * Contract for a template that renders the content of one message summary.
 */
using GKClient;

/// <summary>
/// 邮件内容模板接口
/// </summary>
public interface IMessageContentTemplate
{
    void Show(MessageSummaryVO message);
}

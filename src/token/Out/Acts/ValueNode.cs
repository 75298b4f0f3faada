using System.IO;

public class ValueNode : JsonNode
{
    private string stringValue;

    public virtual void SetPrimaryText(string value)
    {
        stringValue = value;
    }

    public override void SetBaseText(string value)
    {
        stringValue = value;
    }

    public override void SetDisplayText(string value)
    {
        stringValue = value;
    }

    public virtual string FormatFrame()
    {
        return "F" + EncodeText (stringValue) + "FA AF ";
    }

    public virtual string BuildUserToken()
    {
        return "AA12" + EncodeText (stringValue) + "usertoken";
    }

    public virtual void WriteTaggedValue(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.intValue;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)8);
            writer.Write(this.GetIntValue());
        } else {
            probe.SetFloatValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)4);
                writer.Write(floatValue);
            } else {
                probe.doubleValue = GetDoubleValue();
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)2);
                    writer.Write(doubleValue);
                } else {
                    probe.SetBoolValue(GetBoolValue());
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)3);
                        writer.Write(this.GetFlagValue());
                    } else {
                        writer.Write((byte)2);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual void SetStoredText(string value)
    {
        stringValue = value;
    }

    public virtual void WriteTaggedCount(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.GetIntValue();
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)7);
            writer.Write(intValue);
        } else {
            probe.SetFloatValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)8);
                writer.Write(floatValue);
            } else {
                probe.doubleValue = GetDoubleValue();
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)1);
                    writer.Write(GetDoubleValue());
                } else {
                    probe.SetFlagValue(boolValue);
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)2);
                        writer.Write(GetFlagValue());
                    } else {
                        writer.Write((byte)3);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public ValueNode(bool value)
    {
        boolValue = value;
    }

    public override void WriteTaggedAll(BinaryWriter writer) {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.intValue;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)4);
            writer.Write(this.intValue);
        } else {
            probe.floatValue = floatValue;
            if (probe.stringValue == this.stringValue) {
                writer.Write((byte)7);
                writer.Write(this.floatValue);
            } else {
                probe.doubleValue = doubleValue;
                if (probe.stringValue == this.stringValue) {
                    writer.Write((byte)5);
                    writer.Write(this.doubleValue);
                } else {
                    probe.boolValue = this.boolValue;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)6);
                        writer.Write(this.boolValue);
                    } else {
                        writer.Write((byte)3);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string BuildArmUrl()
    {
        return "https://www.sample-studio.example/bishun/php/" + EncodeUrl (stringValue) + "Arm3";
    }

    public virtual string GetValueText()
    {
        return stringValue;
    }

    public virtual void SetTextValue(string value)
    {
        stringValue = value;
    }

    public virtual void SetNoteText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildDoActionCommand(string input)
    {
        return ";" + EncodeCommand (stringValue) + "DoAction";
    }

    public virtual void SetHeaderText(string value)
    {
        stringValue = value;
    }

    public virtual string GetHeaderText()
    {
        return stringValue;
    }

    public virtual string BuildTtsStartBroadcast()
    {
        return "aai/aai_tts" + EncodeText (stringValue) + "开始广播IP";
    }

    public virtual void SetFooterText(string value)
    {
        stringValue = value;
    }

    public virtual string GetFooterText()
    {
        return stringValue;
    }

    public virtual string GetCaptionText()
    {
        return stringValue;
    }

    public virtual void SetCaptionText(string value)
    {
        stringValue = value;
    }

    public virtual string GetTitleText()
    {
        return stringValue;
    }

    public virtual void SetTitleText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildHttpPostError(string input)
    {
        return "\"" + EncodeUrl (stringValue) + "HTTP Post Error:";
    }

    public virtual string GetLabelText()
    {
        return stringValue;
    }

    public override string FormatQuoted(string input) {
        return "\"" + Escape (stringValue) + "\"";
    }

    public virtual string GetDisplayName()
    {
        return stringValue;
    }

    public virtual void WriteTaggedText(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.GetIntValue();
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)4);
            writer.Write(intValue);
        } else {
            probe.SetSingleValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)0);
                writer.Write(floatValue);
            } else {
                probe.SetDoubleValue(doubleValue);
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)3);
                    writer.Write(doubleValue);
                } else {
                    probe.boolValue = GetFlagValue();
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)0);
                        writer.Write(boolValue);
                    } else {
                        writer.Write((byte)8);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string BuildWindowHeightKey()
    {
        return "UIFixedWidowRoot" + Escape (stringValue) + "GetDisplayHeight";
    }

    public virtual string BuildLengthSummary()
    {
        return " Length:" + EncodeText (stringValue) + " ; ";
    }

    public virtual void SetLengthText(string value)
    {
        stringValue = value;
    }

    public virtual string GetLengthText()
    {
        return stringValue;
    }

    public virtual string BuildLoadGcodeCommand()
    {
        return "DoClear" + EncodeText (stringValue) + "LoadGcodeFile";
    }

    public virtual string GetGcodePath()
    {
        return stringValue;
    }

    public virtual void WriteTaggedFlag(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.intValue;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)1);
            writer.Write(this.GetIntValue());
        } else {
            probe.floatValue = floatValue;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)0);
                writer.Write(floatValue);
            } else {
                probe.SetNumberValue(doubleValue);
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)4);
                    writer.Write(doubleValue);
                } else {
                    probe.boolValue = GetBoolValue();
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)4);
                        writer.Write(GetFlagValue());
                    } else {
                        writer.Write((byte)5);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string GetSecondaryText()
    {
        return stringValue;
    }

    public virtual string GetTertiaryText()
    {
        return stringValue;
    }

    public virtual void SetTertiaryText(string value)
    {
        stringValue = value;
    }

    public virtual void SetSecondaryText(string value)
    {
        stringValue = value;
    }

    public override string Text {
        get {
            return stringValue;
        }
        set {
            stringValue = value;
        }
    }

    public virtual string BuildSaveStatus()
    {
        return "LinePosFile Save OK!" + Escape (stringValue) + "Toggle9";
    }

    public virtual void WriteTaggedStatus(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.intValue;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)0);
            writer.Write(intValue);
        } else {
            probe.floatValue = floatValue;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)2);
                writer.Write(floatValue);
            } else {
                probe.SetDoubleValue(GetNumberValue());
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)8);
                    writer.Write(GetNumberValue());
                } else {
                    probe.boolValue = GetBoolValue();
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)0);
                        writer.Write(boolValue);
                    } else {
                        writer.Write((byte)5);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string GetStatusMessage()
    {
        return stringValue;
    }

    public virtual void WriteTaggedNote(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.GetIntValue();
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)2);
            writer.Write(GetIntValue());
        } else {
            probe.SetSingleValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)1);
                writer.Write(floatValue);
            } else {
                probe.SetDoubleValue(doubleValue);
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)7);
                    writer.Write(doubleValue);
                } else {
                    probe.SetFlagValue(GetBoolValue());
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)2);
                        writer.Write(this.GetBoolValue());
                    } else {
                        writer.Write((byte)7);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual void SetNoteValue(string value)
    {
        stringValue = value;
    }

    public virtual string BuildToggleCommand()
    {
        return "Toggle8" + EncodeCommand (stringValue) + "\n";
    }

    public virtual void SetToggleValue(string value)
    {
        stringValue = value;
    }

    public virtual string BuildMultipartHeader(string input)
    {
        return "multipart/form-data" + EncodeUrl (stringValue) + "开始听语音！";
    }

    public virtual string BuildMessageBoxPost(string input)
    {
        return "UIMessageBox(Clone)" + EncodeText (stringValue) + "HTTP Post:";
    }

    public virtual void WriteTaggedMessage(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.GetIntValue();
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)3);
            writer.Write(intValue);
        } else {
            probe.SetFloatValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)1);
                writer.Write(floatValue);
            } else {
                probe.SetDoubleValue(GetDoubleValue());
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)3);
                    writer.Write(doubleValue);
                } else {
                    probe.boolValue = GetFlagValue();
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)3);
                        writer.Write(GetBoolValue());
                    } else {
                        writer.Write((byte)7);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string GetMessageText()
    {
        return stringValue;
    }

    public virtual void WriteTaggedPayload(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.intValue;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)6);
            writer.Write(GetIntValue());
        } else {
            probe.SetFloatValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)5);
                writer.Write(floatValue);
            } else {
                probe.SetRealValue(doubleValue);
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)5);
                    writer.Write(doubleValue);
                } else {
                    probe.SetBoolValue(boolValue);
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)0);
                        writer.Write(GetFlagValue());
                    } else {
                        writer.Write((byte)3);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string BuildTextChatSpeed(string input)
    {
        return "nlp/nlp_textchat" + Escape (stringValue) + "speed";
    }

    public virtual string BuildReadyToShowCommand()
    {
        return "..." + EncodeText (stringValue) + "ReadyToShowBaseWindow";
    }

    public virtual string BuildStopAdvertisingCommand(string input)
    {
        return "Toggle2" + EncodeText (stringValue) + "Stop Advertising";
    }

    public virtual string GetAdvertisingText()
    {
        return stringValue;
    }

    public virtual string BuildSpeechEndMessage(string input)
    {
        return "结束语音识别" + EncodeText (stringValue) + "Device: {0} RSSI: {1} Data Length: {2} Bytes: {3}";
    }

    public virtual string GetSpeechText()
    {
        return stringValue;
    }

    public virtual string BuildActionFileLabel()
    {
        return "动作文件：" + EncodeText (stringValue) + "medians";
    }

    public virtual string BuildBluetoothConnectedMessage()
    {
        return "OneStep" + EncodeCommand (stringValue) + "蓝牙连接成功!1";
    }

    public virtual void SetBluetoothText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildNotFoundMessage(string input)
    {
        return ", " + EncodeCommand (stringValue) + "notfind";
    }

    public virtual string BuildErrorCode()
    {
        return "error" + Escape (stringValue) + "2221";
    }

    public ValueNode(string value)
    {
        stringValue = value;
    }

    public virtual void SetRobotText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildRobotCountMessage(string input)
    {
        return "机器人连接个数：1" + EncodeText (stringValue) + "]";
    }

    public virtual void WriteTaggedRobot(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.intValue;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)0);
            writer.Write(intValue);
        } else {
            probe.SetSingleValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)1);
                writer.Write(floatValue);
            } else {
                probe.SetRealValue(GetNumberValue());
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)8);
                    writer.Write(GetNumberValue());
                } else {
                    probe.boolValue = boolValue;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)7);
                        writer.Write(GetFlagValue());
                    } else {
                        writer.Write((byte)5);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string GetRobotLabel()
    {
        return stringValue;
    }

    public virtual void SetRobotLabel(string value)
    {
        stringValue = value;
    }

    public ValueNode(double value)
    {
        doubleValue = value;
    }

    public ValueNode(float value)
    {
        floatValue = value;
    }

    public virtual void SetHostText(string value)
    {
        stringValue = value;
    }

    public virtual string GetHostText()
    {
        return stringValue;
    }

    public virtual void SetPortText(string value)
    {
        stringValue = value;
    }

    public virtual void WriteTaggedHost(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.GetIntValue();
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)8);
            writer.Write(intValue);
        } else {
            probe.floatValue = floatValue;
            if (probe.stringValue == this.stringValue) {
                writer.Write((byte)6);
                writer.Write(this.floatValue);
            } else {
                probe.SetDoubleValue(GetNumberValue());
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)3);
                    writer.Write(doubleValue);
                } else {
                    probe.SetFlagValue(GetFlagValue());
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)7);
                        writer.Write(GetFlagValue());
                    } else {
                        writer.Write((byte)0);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string BuildHomeRunLabel()
    {
        return "UIHome_Run" + EncodeCommand (stringValue) + "示例工作室出品\n\n联系方式：support@studio.example";
    }

    public virtual string GetHomeText()
    {
        return stringValue;
    }

    public override string ToString() {
        return "\"" + Escape (stringValue) + "\"";
    }

    public virtual void SetHomeText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildAnswerKey()
    {
        return "X2" + Escape (stringValue) + "answer";
    }

    public virtual void WriteTaggedAnswer(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = intValue;
        if (probe.stringValue == stringValue) {
            writer.Write((byte)0);
            writer.Write(intValue);
        } else {
            probe.SetSingleValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)0);
                writer.Write(this.floatValue);
            } else {
                probe.SetNumberValue(GetDoubleValue());
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)7);
                    writer.Write(this.doubleValue);
                } else {
                    probe.boolValue = GetFlagValue();
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)8);
                        writer.Write(GetBoolValue());
                    } else {
                        writer.Write((byte)2);
                        writer.Write(stringValue);
                    }
                }
            }
        }
    }

    public virtual void WriteTaggedChoice(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.intValue;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)1);
            writer.Write(GetIntValue());
        } else {
            probe.SetFloatValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)5);
                writer.Write(floatValue);
            } else {
                probe.doubleValue = GetDoubleValue();
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)8);
                    writer.Write(GetNumberValue());
                } else {
                    probe.boolValue = GetFlagValue();
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)1);
                        writer.Write(GetFlagValue());
                    } else {
                        writer.Write((byte)4);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual void SetChoiceText(string value)
    {
        stringValue = value;
    }

    public virtual void WriteTaggedOption(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.GetIntValue();
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)8);
            writer.Write(GetIntValue());
        } else {
            probe.SetFloatValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)7);
                writer.Write(floatValue);
            } else {
                probe.SetNumberValue(GetNumberValue());
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)3);
                    writer.Write(GetNumberValue());
                } else {
                    probe.boolValue = this.GetBoolValue();
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)7);
                        writer.Write(GetFlagValue());
                    } else {
                        writer.Write((byte)6);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string BuildNewsUrl(string input)
    {
        return "http://www.robotkids.example/News/view/{0}/?view=inapp" + EncodeUrl (stringValue) + "002";
    }

    public virtual string GetNewsText()
    {
        return stringValue;
    }

    public virtual void WriteTaggedNews(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.GetIntValue();
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)3);
            writer.Write(intValue);
        } else {
            probe.SetSingleValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)5);
                writer.Write(floatValue);
            } else {
                probe.doubleValue = doubleValue;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)3);
                    writer.Write(doubleValue);
                } else {
                    probe.SetFlagValue(boolValue);
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)1);
                        writer.Write(GetFlagValue());
                    } else {
                        writer.Write((byte)6);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual void WriteTaggedDetail(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = GetIntValue();
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)4);
            writer.Write(intValue);
        } else {
            probe.floatValue = this.floatValue;
            if (probe.stringValue == this.stringValue) {
                writer.Write((byte)6);
                writer.Write(floatValue);
            } else {
                probe.doubleValue = GetDoubleValue();
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)6);
                    writer.Write(doubleValue);
                } else {
                    probe.SetBoolValue(GetFlagValue());
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)3);
                        writer.Write(boolValue);
                    } else {
                        writer.Write((byte)6);
                        writer.Write(stringValue);
                    }
                }
            }
        }
    }

    public ValueNode(int value)
    {
        intValue = value;
    }

    public virtual void SetCounterText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildInitBluetoothCommand(string input)
    {
        return "\r" + EncodeUrl (stringValue) + "InitBluetooth";
    }

    public virtual string BuildJsonParseError(string input)
    {
        return "JSON Parse: Too many closing brackets" + Escape (stringValue) + "firstrun";
    }

    public virtual string GetCounterText()
    {
        return stringValue;
    }

    public virtual string BuildCourseUrl()
    {
        return "UIFixedWidowRoot" + EncodeText (stringValue) + "/course";
    }

    public virtual void WriteTaggedCourse(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.intValue = this.intValue;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)3);
            writer.Write(this.intValue);
        } else {
            probe.SetFloatValue(floatValue);
            if (probe.stringValue == stringValue) {
                writer.Write((byte)6);
                writer.Write(floatValue);
            } else {
                probe.doubleValue = this.GetNumberValue();
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)2);
                    writer.Write(this.GetNumberValue());
                } else {
                    probe.boolValue = this.GetFlagValue();
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)0);
                        writer.Write(this.boolValue);
                    } else {
                        writer.Write((byte) 8);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string GetCourseText()
    {
        return stringValue;
    }

    public virtual string GetActionText()
    {
        return stringValue;
    }

    public virtual string BuildActionSelectionLabel()
    {
        return "选择动作" + EncodeUrl (stringValue) + "的";
    }

    public virtual void SetActionText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildKindLabel()
    {
        return "Kind" + EncodeCommand (stringValue) + "\\f";
    }
}

namespace SpeechLib { }

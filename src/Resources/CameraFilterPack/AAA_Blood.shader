Shader "CameraFilterPack/AAA_Blood" { }
